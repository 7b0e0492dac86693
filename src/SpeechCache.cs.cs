/*
 * Keeps a list of cached speech entries, each tying a lower-cased, trimmed text to a mood mask,
 * creation and access times and a .wav path under ./temp. Lookups and additions normalise text the
 * same way, so Add returns the entry that find already matches and otherwise appends a new one
 * with a freshly generated file name. The whole list is written to and read back from a file
 * through the serializer, and the Entry property copies it in and out as an array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Fire;
using System.Fire.Serialize;

namespace Speech
{
    public class SpeechCache
    {
        private List<SpeechCacheEntry> _entry = new List<SpeechCacheEntry>();
        private string _tempDir = "./temp";

        /// <summary>
        /// The getter returns a copy, so changes to the returned array do not reach the cache; the
        /// setter copies the given array into a new list.
        /// </summary>
        public SpeechCacheEntry[] Entry
        {
            get
            {
                return _entry.ToArray();
            }
            set
            {
                _entry = new List<SpeechCacheEntry>(value);
            }
        }

        public SpeechCacheEntry find(string text)
        {
            // The search text is normalised like stored texts, so " Hallo" and "hallo" find the
            // same entry; a null text throws here.
            text= text.ToLower().Trim();
            foreach(SpeechCacheEntry e in _entry)
            {
                // Linear scan where the first entry with an equal text wins.
                if(e.Text==text) return e;
            }
            return null;
        }
        public SpeechCacheEntry find(string text, Speech.text.eMood mood)
        {
            text= text.ToLower().Trim();
            foreach(SpeechCacheEntry e in _entry)
            {
                // Moods are flag masks, and an entry matches when it shares at least one flag: an
                // entry with All matches sad (8192), while a request for None never matches.
                if(e.Text==text && ((e.Mood & mood)>0)) return e;
            }
            return null;
        }
        public SpeechCacheEntry Add(string text)
        {
            // An existing entry is returned as it is, and its LastAccess is left for the caller to
            // update.
            SpeechCacheEntry e = find(text);
            if(e==null)
            {
                e=new SpeechCacheEntry();
                e.Text=text.ToLower().Trim();
                // Without a given mood the entry gets All, so every mood lookup can find it.
                e.Mood = Speech.text.eMood.All;
                e.Time=DateTime.Now;
                e.LastAccess=DateTime.Now;
                // Only the path is assigned here; this class never writes the file itself.
                e.File=_tempDir+"/"+generateFileName("wav");
                _entry.Add(e);
            }
            return e;
        }
        public SpeechCacheEntry Add(string text, Speech.text.eMood Mood)
        {
            // The lookup ignores Mood, so adding a known text with another mood returns the old
            // entry with its old Mood.
            SpeechCacheEntry e = find(text);
            if(e==null)
            {
                e=new SpeechCacheEntry();
                e.Text=text.ToLower().Trim();
                e.Mood = Mood;
                e.Time=DateTime.Now;
                e.LastAccess=DateTime.Now;
                e.File=_tempDir+"/"+generateFileName("wav");
                _entry.Add(e);
            }
            return e;
        }

        public bool Load(string FileName)
        {
            // A missing file leaves the current list in place and returns false.
            if(File.Exists(FileName) && FileName!="")
            {
                // The loaded list replaces the current one outright rather than being merged into
                // it.
                _entry=Serializer.DeserializeArray<List<SpeechCacheEntry>>(FileName);
                return true;
            }
            return false;
        }

        public bool Save(string FileName)
        {
            // The file is written, and created when it is missing; an empty file name writes
            // nothing and returns false.
            if(FileName!="")
            {
                Serializer.SerializeArray(FileName, _entry.ToArray());
                return true;
            }
            return false;
        }

        public string generateFileName()
        {
            Random rnd = new Random();
            // The number is padded to six digits, so 42 becomes 000042; the upper bound of Next is
            // exclusive, so the value runs from 0 to 999998.
            return DateTimeToCrypt()+"_"+rnd.Next(0,999999).ToString().PadLeft(6,'0')+".tmp";
        }

        /// <summary>
        /// The name has the ten-character stamp, an underscore, four characters, six digits, a dot
        /// and the extension, as in a name ending "_aB3x000042.wav".
        /// </summary>
        public string generateFileName(string file_extention)
        {
            string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            Random rnd = new Random();
            // Each of the four random parts is a single character of chars.
            return DateTimeToCrypt()+"_"+
                chars.Substring(rnd.Next(0,chars.Length-1),1)+
                chars.Substring(rnd.Next(0,chars.Length-1),1)+
                chars.Substring(rnd.Next(0,chars.Length-1),1)+
                chars.Substring(rnd.Next(0,chars.Length-1),1)+
                rnd.Next(0,999999).ToString().PadLeft(6,'0')+
                "."+file_extention;
        }

        protected string DateTimeToCrypt()
        {
            return DateTimeToCrypt(DateTime.Now);
        }

        /// <summary>
        /// Builds a ten-character stamp in which every part indexes the 62-character chars string.
        /// </summary>
        protected string DateTimeToCrypt(DateTime dt)
        {
            string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            int Year=dt.Year;
            int Month=dt.Month;
            int Day=dt.Day;
            int Hour=dt.Hour;
            int Minute=dt.Minute;
            int Second=dt.Second;
            int MSec=dt.Millisecond;

            // year1 and year2 are the quotient and remainder of Year by 62, so the year becomes
            // two base-62 digits; year1 stays below 62 for years up to 3843.
            int year1 = Year/chars.Length;
            int year2 = Year-(year1*chars.Length);
            // Mixes fields into one index below 61: with Month 3 and Day 25, 75 % 61 = 14 gives
            // 'o', and 10:20:30 gives 6000 % 61 = 22, which is 'w'.
            int month = (Month*Day)%(chars.Length-1);
            int time = (Hour*Minute*Second)%(chars.Length-1);
            return chars.Substring(year1,1)+
                chars.Substring(year2,1)+
                chars.Substring(Month,1)+
                chars.Substring(Day,1)+
                chars.Substring(Hour,1)+
                chars.Substring(Minute,1)+
                chars.Substring(Second,1)+
                chars.Substring(MSec%(chars.Length-1),1)+
                chars.Substring(month,1)+
                chars.Substring(time,1);
        }
    }

    /// <summary>
    /// Plain record for one cached utterance; SpeechCache stores Text already lower-cased and
    /// trimmed, and the serializer reads and writes these properties.
    /// </summary>
    public class SpeechCacheEntry
    {
        private string _file;
        private DateTime _time;
        private DateTime _lastAccess;
        private string _text;
        private text.eMood _mood;

        public string File
        {
            get
            {
                return _file;
            }
            set
            {
                _file=value;
            }
        }
        public DateTime Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time=value;
            }
        }
        public DateTime LastAccess
        {
            get
            {
                return _lastAccess;
            }
            set
            {
                _lastAccess=value;
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text=value;
            }
        }
        public text.eMood Mood
        {
            get
            {
                return _mood;
            }
            set
            {
                _mood=value;
            }
        }
    }
}
