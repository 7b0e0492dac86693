/*
 * Turns placeholder text into speakable German. Format replaces {now.*} tokens with parts of the
 * current time, using the German month and weekday names and a spoken clock phrase from
 * TimeFormat. The {person., {web and {system. checks leave the text unchanged, and Pronounce
 * returns its input as it is.
 */
using System;

namespace Speech
{
    public class SpeechFormat
    {
        public static string Pronounce(string s)
        {
            return s;
        }

        public static string Format(string s)
        {
            // Tokens are only replaced when "{now." occurs, and each replacement reads
            // DateTime.Now again.
            if(s.Contains("{now."))
            {
                s = s.Replace("{now.hour}",DateTime.Now.Hour.ToString());
                s = s.Replace("{now.h}",DateTime.Now.Hour.ToString());
                s = s.Replace("{now.minute}",DateTime.Now.Minute.ToString());
                s = s.Replace("{now.i}",DateTime.Now.Minute.ToString());
                s = s.Replace("{now.second}",DateTime.Now.Second.ToString());
                s = s.Replace("{now.s}",DateTime.Now.Second.ToString());
                s = s.Replace("{now.day}",DateTime.Now.Day.ToString());
                s = s.Replace("{now.d}",DateTime.Now.Day.ToString());
                s = s.Replace("{now.month}",DateTime.Now.Month.ToString());
                s = s.Replace("{now.monthname}",getMonthName(DateTime.Now.Month));
                s = s.Replace("{now.m}",DateTime.Now.Month.ToString());
                s = s.Replace("{now.M}",getMonthName(DateTime.Now.Month));
                s = s.Replace("{now.year}",DateTime.Now.Year.ToString());
                s = s.Replace("{now.y}",DateTime.Now.Year.ToString());
                s = s.Replace("{now.w}",DayOfWeek(DateTime.Now.DayOfWeek));
                // With Day 5, Month 3, a Monday and 14:30, this reads "Montag, den 5ten März",
                // then the year, then "Halb 3".
                s = s.Replace("{now.datetime}",DayOfWeek(DateTime.Now.DayOfWeek)+", den "+DateTime.Now.Day.ToString()+"ten "+getMonthName(DateTime.Now.Month)+" "+DateTime.Now.Year.ToString()+" "+TimeFormat(DateTime.Now));
                s = s.Replace("{now.time}",TimeFormat(DateTime.Now));
                s = s.Replace("{now.date}",DayOfWeek(DateTime.Now.DayOfWeek)+", den "+DateTime.Now.Day.ToString()+"ten "+getMonthName(DateTime.Now.Month)+" "+DateTime.Now.Year.ToString());
            }

            if(s.Contains("{person."))
            {
            }

            if(s.Contains("{web"))
            {
            }

            if(s.Contains("{system."))
            {
            }

            return s;
        }

        /// <summary>
        /// Values outside 1 to 12 give an empty string.
        /// </summary>
        public static string getMonthName(int m)
        {
            switch(m)
            {
                case 1: return "Januar";
                case 2: return "Februar";
                case 3: return "März";
                case 4: return "April";
                case 5: return "Mai";
                case 6: return "Juni";
                case 7: return "Juli";
                case 8: return "August";
                case 9: return "September";
                case 10: return "Oktober";
                case 11: return "November";
                case 12: return "Dezember";
            }
            return "";
        }

        public static string DayOfWeek(DayOfWeek d)
        {
            switch(d)
            {
                case System.DayOfWeek.Monday: return "Montag";
                case System.DayOfWeek.Tuesday: return "Dienstag";
                case System.DayOfWeek.Wednesday: return "Mittwoch";
                case System.DayOfWeek.Thursday: return "Donnerstag";
                case System.DayOfWeek.Friday: return "Freitag";
                case System.DayOfWeek.Saturday: return "Samstag";
                case System.DayOfWeek.Sunday: return "Sonntag";
            }
            return "";
        }

        /// <summary>
        /// Phrases before the coming hour use the 12-hour form (Hour % 12) + 1, while exact and
        /// past-the-hour phrases keep the 24-hour Hour.
        /// </summary>
        public static string TimeFormat(DateTime dt)
        {
            switch(dt.Minute)
            {
                case 0: return "Punkt "+dt.Hour.ToString()+" Uhr";
                case 1: return dt.Hour.ToString()+" Uhr";
                case 15: return "Viertel nach "+dt.Hour.ToString();
                case 30:
                    // For hours 11 and 23 the formula gives 12, and this branch returns the word
                    // form instead.
                    if(dt.Hour==11 || dt.Hour==23)
                    {
                        return "Halb zwölf";
                    }
                    return "Halb "+((dt.Hour%12)+1).ToString();
                case 45: return "Viertel vor "+((dt.Hour%12)+1).ToString();
                case 50: return "Zehn vor "+((dt.Hour%12)+1).ToString();
                case 55: return "Fünf vor "+((dt.Hour%12)+1).ToString();
                case 58:
                case 59: return "Kurz vor "+((dt.Hour%12)+1).ToString();
                default:
                    // Minutes 2 to 10 read as "N nach H", so 14:07 gives "7 nach 14"; the
                    // remaining minutes from 51 to 57 read as "N vor H", so 14:52 gives "8 vor 3".
                    if(dt.Minute<=10)
                        return dt.Minute.ToString()+" nach "+dt.Hour.ToString();
                    if(dt.Minute>=50)
                        return (60-dt.Minute).ToString()+" vor "+((dt.Hour%12)+1).ToString();
                    break;
            }
            // Every other minute from 11 to 49 lands here, so 14:20 gives "14 Uhr 20".
            return dt.Hour.ToString()+" Uhr "+dt.Minute.ToString();
        }
    }
}
