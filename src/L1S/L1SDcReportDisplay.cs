/*
 * Turns one decoded L1S message into multi-line Japanese report text. Create picks a report
 * builder from Items[1] and Items[3]. Each builder reads fixed positions of Items (numeric codes)
 * and Descriptions (their text) and collects lines in a fresh Str, so calls share no state. The
 * message carries only partial times (month/day/hour/minute or day/hour/minute), so the time
 * helpers fill in the missing year or month from the current UTC clock before converting to the
 * machine's local zone.
 */
using System;

namespace FenneVan.L1S
{
    public static class L1SDcReportDisplay
    {
        /// <summary>
        /// Custom DateTime format whose Japanese text, including the parenthesised suffix, is
        /// emitted literally. The suffix is fixed text: the value being formatted is whatever
        /// ToLocalTime produced, i.e. the machine's own zone.
        /// </summary>
        private const string DateFormat = "yyyy 年 M 月 d 日 H 時 mm 分（日本時間）";
        /// <summary>
        /// Line accumulator used by every report builder; result always ends with CRLF after the
        /// last added line, and an empty Add yields a blank line.
        /// </summary>
        private class Str
        {
            public string result = "";
            public void Add(string value)
            {
                // A literal backslash followed by n inside the value becomes a real CRLF, so one
                // description can span several output lines.
                this.result += value.Replace("\\n", "\r\n") + "\r\n";
            }
        }

        /// <summary>
        /// Only Items[1] == 43 reaches a builder; 44 and every other value fall through to the
        /// generic unsupported-data message. Within 43, Items[3] values 7 and 13, like any unlisted
        /// value, return the unsupported-JMA-report message.
        /// </summary>
        public static string Create(L1SMessage Message)
        {
            switch (Message.Items[1])
            {
                case 43:
                    //DC情報
                    switch (Message.Items[3])
                    {
                        case 1:
                            return DcReportEarthquake(Message);
                        case 2:
                            return DcReportSeismicCenter(Message);
                        case 3:
                            return DcReportSeismicIntensity(Message);
                        case 4:
                            return DcReportNankaiTroughEarthquake(Message);
                        case 5:
                            return DcReportTsunami(Message);
                        case 6:
                            return DcReportNorthwestPacificTsunami(Message);
                        case 8:
                            return DcReportVolcano(Message);
                        case 9:
                            return DcReportAshFall(Message);
                        case 10:
                            return DcReportWeather(Message);
                        case 11:
                            return DcReportFlood(Message);
                        case 12:
                            return DcReportTyphoon(Message);
                        case 14:
                            return DcReportMarine(Message);
                        default:
                            break;
                    }
                    return "対応していない防災情報（気象庁）です。";

                case 44:
                    break;

            }
            return "対応していないデータです";
        }
        /// <summary>
        /// Items[4..7] give month, day, hour and minute in UTC without a year. The current UTC year
        /// is assumed, and if that lands in the future the previous year is used: a message stamped
        /// in the last month of the year but read in the first month of the next would otherwise
        /// appear almost a year ahead.
        /// </summary>
        private static DateTime DcReportLocalTime(L1SMessage Message)
        {
            int Month = (int)Message.Items[4];
            int Day = (int)Message.Items[5];
            int Hour = (int)Message.Items[6];
            int Minute = (int)Message.Items[7];
            DateTime UTCNow = DateTime.UtcNow;

            DateTime result = new DateTime(UTCNow.Year, Month, Day, Hour, Minute, 0, DateTimeKind.Utc);
            if (result > UTCNow)
            {
                result = result.AddYears(-1);
            }

            return result.ToLocalTime();
        }
        /// <summary>
        /// Items[StartIndex], +1 and +2 give day, hour and minute in UTC without month or year. The
        /// date is first placed in the current UTC month; if that day does not exist this month or
        /// the moment is still in the future, the previous month is taken. Example: read on the
        /// 3rd, Day = 28 gives the 28th of this month, which is ahead of now, so the 28th of last
        /// month is returned.
        /// </summary>
        private static DateTime DcOccurLocalTime(L1SMessage Message, int StartIndex = 13)
        {
            int Day = (int)Message.Items[StartIndex];
            int Hour = (int)Message.Items[StartIndex + 1];
            int Minute = (int)Message.Items[StartIndex + 2];
            DateTime UTCNow = DateTime.UtcNow;

            DateTime MonthStart = new DateTime(UTCNow.Year, UTCNow.Month, 1, Hour, Minute, 0, DateTimeKind.Utc);
            if (Day > DateTime.DaysInMonth(UTCNow.Year, UTCNow.Month) || MonthStart.AddDays(Day - 1) > UTCNow)
            {
                MonthStart = MonthStart.AddMonths(-1);
            }
            // Adding Day - 1 to the first of the month keeps the hour and minute set on
            // MonthStart.
            DateTime result = MonthStart.AddDays(Day - 1);
            return result.ToLocalTime();
        }
        /// <summary>
        /// Reads Descriptions[19..26] as two groups of four: a leading field followed by degrees,
        /// minutes and seconds. The positions are fixed regardless of StartIndex.
        /// </summary>
        private static string DcLatLng(L1SMessage Message, int StartIndex = 19)
        {
            return $"{Message.Descriptions[19]} {Message.Descriptions[20]} 度 {Message.Descriptions[21]} 分 {Message.Descriptions[22]} 秒  {Message.Descriptions[23]} {Message.Descriptions[24]} 度 {Message.Descriptions[25]} 分 {Message.Descriptions[26]} 秒 ";
        }
        /// <summary>
        /// Arrival time is Items[StartIndex..+2]: a next-day flag, hour and minute in UTC. The date
        /// comes from the issue time converted back to UTC, plus one day when the flag is 1.
        /// </summary>
        private static DateTime TsunamiArraivalLocalTime(L1SMessage Message, DateTime IssueLocalDate, int StartIndex)
        {
            int ExtraDay = (int)Message.Items[StartIndex];
            int Hour = (int)Message.Items[StartIndex + 1];
            int Minute = (int)Message.Items[StartIndex + 2];
            DateTime IssueDate = IssueLocalDate.ToUniversalTime();

            if (ExtraDay == 1)
            {
                IssueDate = IssueDate.AddDays(1);
            }
            // Hour 31 with minute 63 returns DateTime.MinValue; both tsunami builders compare
            // against it and print that the tsunami is presumed already arriving.
            if (Hour == 31 && Minute == 63)
            {
                return DateTime.MinValue;
            }
            // Only the date part of IssueDate survives; the issue hour and minute are replaced by
            // the arrival hour and minute.
            IssueDate = new DateTime(IssueDate.Year, IssueDate.Month, IssueDate.Day, Hour, Minute, 0, DateTimeKind.Utc);
            return IssueDate.ToLocalTime();
        }
        private static string DcReportEarthquake(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("緊急地震速報です。");
            t.Add("");
            // Items 10 to 12 are optional notices: each nonzero one has its description printed,
            // followed by a blank line.
            for (int i = 10; i <= 12; i++)
            {
                if (Message.Items[i] > 0)
                {
                    t.Add(Message.Descriptions[i]);
                    t.Add("");
                }
            }
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString(DateFormat)}");
            t.Add($"震央地名:{Message.Descriptions[18]}");
            t.Add($"地震発生時刻：{DcOccurLocalTime(Message, 13).ToString(DateFormat)}");
            // Depth code: values below 501 are printed as their description in km, 501 means 500
            // km or deeper, 511 means unknown, and any other value prints an error text.
            if (Message.Items[16] < 501)
            {
                t.Add($"深さ：{Message.Descriptions[16]}km");
            }
            else if (Message.Items[16] == 501)
            {
                t.Add("深さ：500km以上");
            }
            else if (Message.Items[16] == 511)
            {
                t.Add("深さ：不明");
            }
            else
            {
                t.Add("深さ：エラー");
            }

            if (Message.Items[17] < 101)
            {
                // Magnitude is stored in tenths, so code 73 prints "7.3"; codes of 101 and above
                // print as 10.0 or more.
                t.Add($"マグニチュード：{((float)Message.Items[17] / 10f).ToString("F1")}");
            }
            else
            {
                t.Add("マグニチュード：10.0以上");
            }
            t.Add($"震度(下限)：{Message.Descriptions[19]}");
            t.Add($"震度(上限)：{Message.Descriptions[20]}");

            string Areas = "";
            // Items 21 to 100 are 80 area flags; each flag equal to 1 adds that field definition's
            // Description2 to one space-separated line.
            for (int i = 0; i < 80; i++)
            {
                if (Message.Items[21 + i] == 1)
                {
                    Areas += $"{Message.FieldsDefinitionToParse[21 + i].Description2} ";
                }
            }
            t.Add("");
            t.Add(Areas);

            return t.result;
        }
        /// <summary>
        /// Built like the earthquake report, but it opens with the occurrence time and adds
        /// latitude and longitude instead of intensity range and areas.
        /// </summary>
        private static string DcReportSeismicCenter(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add($"{DcOccurLocalTime(Message, 13).ToString(DateFormat)}ころ、地震がありました。");
            t.Add("");
            for (int i = 10; i <= 12; i++)
            {
                if (Message.Items[i] > 0)
                {
                    t.Add(Message.Descriptions[i]);
                    t.Add("");
                }
            }
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString(DateFormat)}");
            t.Add($"震央地名：{Message.Descriptions[18]}");
            t.Add($"緯度・経度：{DcLatLng(Message, 19)}");
            if (Message.Items[16] < 501)
            {
                t.Add($"深さ：{Message.Descriptions[16]}km");
            }
            else if (Message.Items[16] == 501)
            {
                t.Add("深さ：500km以上");
            }
            else if (Message.Items[16] == 511)
            {
                t.Add("深さ：不明");
            }
            else
            {
                t.Add("深さ：エラー");
            }

            if (Message.Items[17] < 101)
            {
                t.Add($"マグニチュード：{((float)Message.Items[17] / 10f).ToString("F1")}");
            }
            else
            {
                t.Add("マグニチュード：10.0以上");
            }
            return t.result;
        }
        private static string DcReportSeismicIntensity(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            // The occurrence time here sits in Items 10 to 12, so it overlaps the notice positions
            // used by the earthquake reports.
            t.Add($"{DcOccurLocalTime(Message, 10).ToString(DateFormat)}ころ、地震による強い揺れを感じました。");
            t.Add("");
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString(DateFormat)}");
            t.Add("");

            // Sixteen description pairs at 13+2i and 14+2i, covering Descriptions 13 to 44, are
            // printed one pair per line, all of them whether filled or not.
            for (int i = 0; i < 16; i++)
            {
                t.Add($"{Message.Descriptions[13 + i * 2]} {Message.Descriptions[14 + i * 2]}");
            }

            return t.result;
        }
        private static string DcReportNankaiTroughEarthquake(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add($"南海トラフ地震に関連する情報（{Message.Descriptions[10]}）が発表されました。");
            t.Add("");
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString(DateFormat)}");
            // Items 11 to 28 are treated as 18 raw bytes and decoded as UTF-8 text; the byte cast
            // keeps only the low 8 bits of each item.
            byte[] Temp = new byte[18];
            for (int i = 0; i < 18; i++)
            {
                Temp[i] = (byte)Message.Items[11 + i];
            }
            t.Add(System.Text.Encoding.UTF8.GetString(Temp));
            t.Add("");
            t.Add(Message.Descriptions[29] + " / " + Message.Descriptions[30]);
            return t.result;
        }
        /// <summary>
        /// Descriptions[13] names the tsunami report in the opening sentence; the report time is
        /// kept so each arrival time can be derived from it.
        /// </summary>
        private static string DcReportTsunami(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add($"{Message.Descriptions[13]}を発表しました。");
            t.Add("");
            for (int i = 10; i <= 12; i++)
            {
                if (Message.Items[i] > 0)
                {
                    t.Add(Message.Descriptions[i]);
                    t.Add("");
                }
            }
            t.Add("");
            DateTime ReportLocalDate = DcReportLocalTime(Message);
            t.Add($"発表時刻：{ReportLocalDate.ToString(DateFormat)}");
            t.Add("");
            // Five blocks of five items start at 14: three arrival-time fields, height description
            // at +3, and a further description at +4. For i = 2 the block starts at 24, height is
            // 27 and the text is 28.
            for (int i = 0; i < 5; i++)
            {
                DateTime ArraivalDate = TsunamiArraivalLocalTime(Message, ReportLocalDate, 14 + i * 5);
                if (ArraivalDate == DateTime.MinValue)
                {
                    t.Add("津波到達予想時刻：津波到達中と推測");
                }
                else
                {
                    t.Add($"津波到達予想時刻：{ArraivalDate.ToString(DateFormat)}");
                }
                t.Add($"津波の高さ：{Message.Descriptions[17 + i * 5]}");
                t.Add($"{Message.Descriptions[18 + i * 5]}");
                t.Add("");
            }

            return t.result;
        }
        /// <summary>
        /// Uses the same five-by-five block layout as DcReportTsunami, shifted to start at 11, with
        /// the height read as a numeric code instead of a description.
        /// </summary>
        private static string DcReportNorthwestPacificTsunami(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("北西太平洋津波情報を発表しました。");
            t.Add("");
            t.Add(Message.Descriptions[10]);
            t.Add("");

            DateTime ReportLocalDate = DcReportLocalTime(Message);
            t.Add($"発表時刻：{ReportLocalDate.ToString(DateFormat)}");
            t.Add("");
            for (int i = 0; i < 5; i++)
            {
                DateTime ArraivalDate = TsunamiArraivalLocalTime(Message, ReportLocalDate, 11 + i * 5);
                if (ArraivalDate == DateTime.MinValue)
                {
                    t.Add("津波到達予想時刻：津波到達中と推測");
                }
                else
                {
                    t.Add($"津波到達予想時刻：{ArraivalDate.ToString(DateFormat)}");
                }
                // Height is in tenths of a metre: 35 prints "3.5m"; 501 means 50 m or more, 511
                // unknown, and any other value of 501 or more prints an error text.
                int Height = (int)Message.Items[14 + i * 5];
                if (Height < 501)
                {
                    t.Add($"津波の高さ：{(Height / 10f).ToString("F1")}m");
                }
                else
                {
                    if (Height == 511)
                    {
                        t.Add($"津波の高さ：不明");
                    }
                    else if (Height == 501)
                    {
                        t.Add($"津波の高さ：50m以上");
                    }
                    else
                    {
                        t.Add($"津波の高さ：エラー");
                    }
                }
                t.Add($"{Message.Descriptions[15 + i * 5]}");
                t.Add("");
            }
            return t.result;
        }

        private static string DcReportVolcano(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("火山に関連する情報をお知らせします。");
            t.Add("");
            // Unlike the earthquake and tsunami reports, these times use the default ToString, so
            // their layout follows the current culture rather than DateFormat.
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString()}");
            t.Add("");
            t.Add($"火山名：{Message.Descriptions[14]}");
            t.Add($"日時：{DcOccurLocalTime(Message, 10).ToString()}");
            t.Add($"現象：{Message.Descriptions[13]}");
            t.Add("");
            // Items 15 to 19 are optional lines; only nonzero ones have their description printed.
            for (int i = 0; i < 5; i++)
            {
                if (Message.Items[15 + i] != 0)
                {
                    t.Add($"{Message.Descriptions[15 + i]}");
                }
            }
            return t.result;
        }
        private static string DcReportAshFall(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("降灰に関連する情報をお知らせします。");
            t.Add("");
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString()}");
            t.Add("");
            t.Add($"{Message.Descriptions[13]}");
            t.Add($"火山名：{Message.Descriptions[14]}");
            t.Add($"日時：{DcOccurLocalTime(Message, 10).ToString()}");
            t.Add("");

            // Four forecast groups of three start at 15: hours from the base time, phenomenon, and
            // a further description. A group is skipped when its first item is zero.
            for (int i = 0; i < 4; i++)
            {
                if (Message.Items[15 + i * 3] != 0)
                {
                    t.Add($"基点時刻からの時間：{Message.Descriptions[15 + i * 3]}時間");
                    t.Add($"現象：{Message.Descriptions[16 + i * 3]}");
                    t.Add($"{Message.Descriptions[17 + i * 3]}");
                }
            }
            return t.result;
        }

        private static string DcReportWeather(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("");

            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString()}");
            t.Add("");

            // Six item/description pairs start at 11. A pair is printed only when the description
            // differs from the item's plain number text, i.e. when the code was mapped to a name.
            // Descriptions[10] is the action word placed before "しました".
            for (int i = 0; i < 6; i++)
            {
                if (Message.Items[11 + i * 2].ToString() != Message.Descriptions[11 + i * 2])
                {
                    t.Add($"{Message.Descriptions[11 + i * 2]}を{Message.Descriptions[10]}しました。");
                    t.Add($"{Message.Descriptions[12 + i * 2]}");
                    t.Add("");
                }
            }


            return t.result;
        }

        private static string DcReportFlood(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("");
            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString()}");
            t.Add("");

            // Three pairs start at 10, using the same rule of printing only when the description
            // differs from the raw number.
            for (int i = 0; i < 3; i++)
            {
                if (Message.Items[10 + i * 2].ToString() != Message.Descriptions[10 + i * 2])
                {
                    t.Add($"{Message.Descriptions[10 + i * 2]}");
                    t.Add("氾濫注意水位・流量に到達しました。");
                    t.Add($"{Message.Descriptions[11 + i * 2]}");
                    t.Add("");
                }
            }

            return t.result;
        }

        private static string DcReportTyphoon(L1SMessage Message)
        {
            Str t = new Str();

            t.Add(Message.Descriptions[3]);
            t.Add("台風解析・予報情報が発表されました。");
            t.Add("");

            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString(DateFormat)}");
            t.Add("");

            t.Add($"台風番号：{Message.Descriptions[16]}");
            // Base time is read from Items 10 to 12, and the remaining fields come from fixed
            // description positions 13 to 29.
            t.Add($"基点時刻：{DcOccurLocalTime(Message, 10).ToString(DateFormat)}");
            t.Add($"基点時刻分類：{Message.Descriptions[13]}");
            t.Add($"情報の基点時刻からの経過時間：{Message.Descriptions[15]}時間後");
            t.Add($"大きさ：{Message.Descriptions[17]}");
            t.Add($"強さ：{Message.Descriptions[18]}");
            t.Add($"緯度・経度：{DcLatLng(Message)}");
            t.Add($"中心気圧：{Message.Descriptions[27]}hPa");
            t.Add($"最大風速：{Message.Descriptions[28]}m/s");
            t.Add($"最大瞬間風速：{Message.Descriptions[29]}m/s");
            return t.result;
        }

        private static string DcReportMarine(L1SMessage Message)
        {
            Str t = new Str();
            t.Add(Message.Descriptions[3]);
            t.Add("海上警報が発表されました。");
            t.Add("");

            t.Add($"発表時刻：{DcReportLocalTime(Message).ToString()}");
            t.Add("");

            // Eight pairs: the area name at 11+2i is checked with the raw-number rule and printed
            // first, then the description at 10+2i below it, indented by one space.
            for (int i = 0; i < 8; i++)
            {
                if (Message.Items[11 + i * 2].ToString() != Message.Descriptions[11 + i * 2])
                {
                    t.Add($"{Message.Descriptions[11 + i * 2]}");
                    t.Add($" {Message.Descriptions[10 + i * 2]}");
                    t.Add("");
                }
            }
            return t.result;
        }
    }
}
