/*
 * Formats roll history records as CSV text for export. getHeader builds the header line and
 * getLine builds one data line per record, and both pass through toCsvText, which quotes every
 * field. The to...S helpers turn raw API values (coded ints, scaled ints and nullable booleans)
 * into display strings, and toDivInt maps a division label back to a number. The header and each
 * line carry 35 fields in the same order, so a column added to one must be added to the other at
 * the same position.
 */
using System;
using System.Collections.Generic;
using TorneVel.Api.V3;
using System.Globalization;
using System.Linq;

namespace TorneVel.ExportRollHistory.Datas
{
    public static class RollHistoryDataUtil
    {

        /// <summary>
        /// These are copied into local constants because the case labels in toStatusS must be
        /// compile-time constants, so their values are fixed into this assembly when it is built.
        /// </summary>
        private const int STATUS_SCHEDULE = list_roll_history.STATUS_SCHEDULE;      //予定
        private const int STATUS_COMMTED_APPROVAL = list_roll_history.STATUS_COMMTED_APPROVAL;      //承認
        private const int STATUS_RESUME_PAUSE_1 = list_roll_history.STATUS_RESUME_PAUSE_1;      //再開
        private const int STATUS_RESUME_PAUSE_2 = list_roll_history.STATUS_RESUME_PAUSE_2;      //再開
        private const int STATUS_COMMTED_DENY = list_roll_history.STATUS_COMMTED_DENY;      //否認
        private const int STATUS_SCHEDULE_DELETED = list_roll_history.STATUS_SCHEDULE_DELETED;   //予定削除

        public static string getHeader(list_check checks, int base_id)
        {
            List<string> list = new List<string>();

            list.Add("予定日時");
            list.Add("実施日時");
            list.Add("変更日時");
            list.Add("変更者");
            list.Add("氏名");
            list.Add("車両番号");
            list.Add("区分");
            list.Add("点呼方法");
            list.Add("判定");
            list.Add("デバイス名");
            list.Add("アルコール");
            list.Add("運転免許証チェック");

            // Each of the five check columns takes its configured label from the check settings at
            // base_id. If that check is flagged off, a generic numbered label is used instead,
            // which keeps the column present so positions still line up with getLine, and getLine
            // always writes all five checks.
            if (!checks[base_id].no_check_1)
            {
                list.Add(checks[base_id].check_1);
            }
            else
            {
                list.Add("確認事項1");
            }

            if (!checks[base_id].no_check_2)
            {
                list.Add(checks[base_id].check_2);
            }
            else
            {
                list.Add("確認事項2");
            }

            if (!checks[base_id].no_check_3)
            {
                list.Add(checks[base_id].check_3);
            }
            else
            {
                list.Add("確認事項3");
            }

            if (!checks[base_id].no_check_4)
            {
                list.Add(checks[base_id].check_4);
            }
            else
            {
                list.Add("確認事項4");
            }

            if (!checks[base_id].no_check_5)
            {
                list.Add(checks[base_id].check_5);
            }
            else
            {
                list.Add("確認事項5");
            }
            list.Add("指示事項");
            list.Add("確認者");
            list.Add("体温");
            list.Add("血圧(上)");
            list.Add("血圧(下)");
            list.Add("体温差");
            list.Add("血圧(上)差");
            list.Add("血圧(下)差");
            list.Add("備考");
            list.Add("天気");
            list.Add("場所");
            list.Add("行先");
            list.Add("変更者事業所グループ");
            list.Add("変更者事業所");

            list.Add("従業員事業所グループ");
            list.Add("従業員事業所");
            list.Add("確認者事業所グループ");
            list.Add("確認者事業所");

            return toCsvText(list.ToArray());
        }

        /// <summary>
        /// Emits the 35 values in the same order as getHeader's labels; a null among the plain
        /// string fields becomes an empty quoted field in toCsvText.
        /// </summary>
        public static string getLine(list_roll_history.roll_history rollHistory, list_check checks, int base_id)
        {

            var arrays = new List<string>{
                rollHistory.schedule_datetime,
                rollHistory.timestamp,
                rollHistory.update_timestamp,
                rollHistory.update_worker_name,
                rollHistory.worker_name,
                rollHistory.car_name,
                rollHistory.div,
                rollHistory.type,
                toStatusS(rollHistory.status),
                rollHistory.device_name,
                toAlcoholS(rollHistory.alcohol),
                toCheckS(rollHistory.check_license),
                toCheckS(rollHistory.check_01),
                toCheckS(rollHistory.check_02),
                toCheckS(rollHistory.check_03),
                toCheckS(rollHistory.check_04),
                toCheckS(rollHistory.check_05),
                rollHistory.content,
                rollHistory.roller_name,
                toBodyTemperatureS(rollHistory.body_temperature),
                toBloodPressureS(rollHistory.blood_pressure_top),
                toBloodPressureS(rollHistory.blood_pressure_bottom),
                toDiffBodyTemperatureS(rollHistory.diff_body_temperature),
                toDiffBloodPressureS(rollHistory.diff_blood_pressure_top),
                toDiffBloodPressureS(rollHistory.diff_blood_pressure_bottom),
                rollHistory.note,
                toWeatherS(rollHistory.weather),
                rollHistory.origin,
                rollHistory.destination,
                rollHistory.update_basegroup_name,
                rollHistory.update_base_name,
                rollHistory.basegroup_name,
                rollHistory.base_name,
                rollHistory.roller_basegroup_name,
                rollHistory.roller_base_name,
            }.ToArray();

            return toCsvText(arrays);
        }

        /// <summary>
        /// Wraps every value in double quotes and doubles any inner quotes, and puts a comma after
        /// every field except the last; for example, the values a"b and null become "a""b","".
        /// </summary>
        private static string toCsvText(string[] arrays)
        {

            var ret = "";

            for (var i = 0; i < arrays.Length; i++)
            {
                var value = (arrays[i] ?? "").Replace("\"", "\"\"");

                if (i == arrays.Length - 1)
                {
                    ret += "\"" + value + "\"";
                }
                else
                {
                    ret += "\"" + value + "\"" + ",";
                }
            }

            // Line feeds are replaced with spaces after quoting so that one record stays on one
            // physical line; the replacement covers the whole line, including text inside quotes.
            ret = ret.Replace("\n", " ");

            return ret;
        }

        public static string toTimeStampS(DateTime time_stamp)
        {
            // Invariant culture keeps the slash and colon separators literal whatever the
            // machine's culture is, and HH gives a 24-hour clock.
            return time_stamp.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
        }

        public static string toWeatherS(int? weather)
        {

            // Codes 1 to 4 map to four weather labels; null or any other code yields an empty
            // string.
            if (weather.HasValue)
            {
                switch (weather)
                {
                    case 1:
                        return "晴";
                    case 2:
                        return "曇";
                    case 3:
                        return "雨";
                    case 4:
                        return "雪";
                }
            }

            return "";
        }

        public static string toAlcoholS(int? alcohol)
        {
            if (alcohol == null)
            {
                return "";
            }
            // The value is stored in hundredths, so 15 becomes 0.15, written with two decimals in
            // the current culture.
            return (alcohol.Value / 100.0f).ToString("F2");
        }

        public static string toCheckS(bool? check)
        {
            // Null means no answer and shows as a dash, which keeps it distinct from a false
            // answer.
            if (check == null)
            {
                return "-";
            }
            if (check.Value)
            {
                return "〇";
            }
            else
            {
                return "×";
            }
        }
        public static string toBodyTemperatureS(int? body_temperature)
        {
            if (body_temperature == null)
            {
                return "-";
            }
            // The value is stored in tenths, so 365 gives 36.5.
            return (body_temperature.Value / 10.0f).ToString("F1");
        }

        public static string toBloodPressureS(int? blood_pressure)
        {
            if (blood_pressure == null)
            {
                return "-";
            }
            return blood_pressure.Value.ToString();
        }

        public static string toDiffBodyTemperatureS(int? body_temperature)
        {
            if (body_temperature == null)
            {
                return "-";
            }

            var diff_body_temperature = body_temperature.Value / 10.0f;

            // The sign test uses the raw int, so only positives get an explicit plus: 5 gives
            // +0.5, -3 gives -0.3 from normal formatting, and 0 gives 0.0 with no sign.
            if (body_temperature > 0)
            {
                return "+" + diff_body_temperature.ToString("F1");
            }
            else
            {
                return diff_body_temperature.ToString("F1");
            }
        }

        public static string toDiffBloodPressureS(int? blood_pressure)
        {
            if (blood_pressure == null)
            {
                return "-";
            }

            // Positive differences get an explicit plus, so 12 gives +12, while zero and negatives
            // print as they are.
            if (blood_pressure > 0)
            {
                return "+" + blood_pressure.Value.ToString();
            }
            else
            {
                return blood_pressure.Value.ToString();
            }
        }

        public static string toStatusS(int status)
        {

            // Both resume-pause codes share one label, and an unknown status gives an empty
            // string.
            switch (status)
            {
                case STATUS_SCHEDULE:
                    return "予定";
                case STATUS_COMMTED_APPROVAL:
                    return "承認";
                case STATUS_RESUME_PAUSE_1:
                    return "再開";
                case STATUS_RESUME_PAUSE_2:
                    return "再開";
                case STATUS_COMMTED_DENY:
                    return "否認";
                case STATUS_SCHEDULE_DELETED:
                    return "予定削除";

            }
            return "";
        }

        public static int toDivInt(string div)
        {
            // Unrecognized labels, including null, return 0, the same result as the first label.
            switch (div)
            {
                case "出勤":
                    return 0;
                case "中間":
                    return 1;
                case "退勤":
                    return 2;
            }
            return 0;
        }
    }
}
