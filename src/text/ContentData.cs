/*
 * Holds a collection of texts, each with a mood flag mask and numeric tags, and picks one at
 * random on request. Moods can be given as flags or as '|'-separated words that GetMood maps to
 * flags. Tags can be given as indices or as '|'-separated names whose position in _tags is their
 * number. String overloads convert their arguments and end in the flag-based getText methods,
 * which filter by shared mood flag and required tags. Add inserts a text, or updates the mood and
 * tags of one that matches it case-insensitively.
 */
using System;
using System.Fire;
using System.Collections.Generic;

namespace Speech.text
{
    public class Contents
    {
        private List<ContentEntry> _entries = new List<ContentEntry>();
        /// <summary>
        /// One Random instance per collection is reused by every pick.
        /// </summary>
        private Random rnd = new Random();
        /// <summary>
        /// A tag name's position in this list is its numeric tag, and names absent from the list
        /// are ignored.
        /// </summary>
        private List<string> _tags=new List<string>();

        /// <summary>
        /// The setter ignores null, so Entries cannot become null through it.
        /// </summary>
        public List<ContentEntry> Entries
        {
            get
            {
                return _entries;
            }
            set
            {
                if(value!=null)_entries=value;
            }
        }

        public int Count
        {
            get => _entries.Count;
        }

        /// <summary>
        /// Every matching entry can be picked, the last one included. An empty collection with
        /// None throws.
        /// </summary>
        public string getText(eMood CategoryId)
        {
            List<ContentEntry> list = new List<ContentEntry>();
            if(CategoryId==eMood.None)
            {
                // With None the mood filter is skipped and any entry may be picked.
                return _entries[rnd.Next(0,_entries.Count)].Text;
            }
            else
            {
                foreach(ContentEntry e in _entries)
                    if((e.Mood & CategoryId)>0)
                        list.Add(e);

                // No match returns an empty string rather than throwing.
                if(list.Count==0)
                    return "";

                return list[rnd.Next(0,list.Count)].Text;
            }
        }
        /// <summary>
        /// Works like the mood-only pick, but the entry must also carry the given tag; the tag is
        /// not checked when the mood is None.
        /// </summary>
        public string getText(eMood CategoryId, ushort Tag)
        {
            List<ContentEntry> list = new List<ContentEntry>();
            if(CategoryId==eMood.None)
            {
                return _entries[rnd.Next(0,_entries.Count)].Text;
            }
            else
            {
                foreach(ContentEntry e in _entries)
                    if((e.Mood & CategoryId)>0 && e.HasTags(Tag))
                        list.Add(e);

                if(list.Count==0)
                    return "";
                return list[rnd.Next(0,list.Count)].Text;
            }
        }
        /// <summary>
        /// Every listed tag is required, and an empty array adds no condition because HasTags then
        /// returns true.
        /// </summary>
        public string getText(eMood CategoryId, ushort[] Tag)
        {
            List<ContentEntry> list = new List<ContentEntry>();
            if(CategoryId==eMood.None)
            {
                return _entries[rnd.Next(0,_entries.Count)].Text;
            }
            else
            {

                foreach(ContentEntry e in _entries)
                    if((e.Mood & CategoryId)>0 && e.HasTags(Tag))
                        list.Add(e);

                if(list.Count==0)
                    return "";
                return list[rnd.Next(0,list.Count)].Text;
            }
        }

        public string getText(eMood CategoryId, string Tags)
        {
            // Names are lower-cased and trimmed, so only names stored in lower case in _tags can
            // match; unknown names are dropped, and if none is known the pick ignores tags.
            if (Tags=="") return getText(CategoryId);
            List<ushort> list=new List<ushort>();
            // "a | |b" splits into "a ", " " and "b"; the blank part trims to "" and is skipped.
            string[] tags=Tags.Split('|',StringSplitOptions .RemoveEmptyEntries);
            foreach(string t in tags)
            {
                string tag=t.ToLower().Trim();
                if(tag!="" && _tags.Contains(tag))
                {
                    // A name given twice adds its index twice, which HasTags treats the same as
                    // once.
                    list.Add((ushort)_tags.IndexOf(tag));
                }
            }
            if(list.Count>0)
                return getText(CategoryId, list.ToArray());
            return getText(CategoryId);
        }

        /// <summary>
        /// Parses tags the same way as the flag overload; the category string is turned into flags
        /// only after tags are resolved.
        /// </summary>
        public string getText(string Category, string Tags)
        {
            if (Tags=="") return getText(Category);
            List<ushort> list=new List<ushort>();
            string[] tags=Tags.Split('|',StringSplitOptions .RemoveEmptyEntries);
            foreach(string t in tags)
            {
                string tag=t.ToLower().Trim();
                if(tag!="" && _tags.Contains(tag))
                {
                    list.Add((ushort)_tags.IndexOf(tag));
                }
            }
            if(list.Count>0)
                return getText(Category, list.ToArray());

            return getText(Category);
        }

        /// <summary>
        /// An empty or unknown category maps to None, which picks from all entries without
        /// filtering.
        /// </summary>
        public string getText(string Category)
        {
            return getText(GetMood(Category));
        }
        public string getText(string Category, ushort tag)
        {
            return getText(GetMood(Category), tag);
        }
        public string getText(string Category, ushort[] tags)
        {
            return getText(GetMood(Category), tags);
        }

        /// <summary>
        /// Splits on '|', lower-cases and trims each word and ORs in the matching flags while
        /// ignoring unknown words, so "Sad | mad" gives sad|angry = 8193. Some flags have two
        /// words: angry/mad, sleepy/sleep and soziality/sozial.
        /// </summary>
        protected eMood GetMood(string Category)
        {
            eMood mood=eMood.None;
            string[] categories=Category.Split('|');
            foreach(string c in categories)
            {
                switch(c.ToLower().Trim())
                {
                    case "angry":
                    case "mad":
                        mood|=eMood.angry;
                        break;
                    case "annoyed":
                        mood|=eMood.annoyed;
                        break;
                    case "aroused":
                        mood|=eMood.aroused;
                        break;
                    case "bored":
                        mood|=eMood.bored;
                        break;
                    case "compfortable":
                        mood|=eMood.compfortable;
                        break;
                    case "depressive":
                        mood|=eMood.depressive;
                        break;
                    case "energy":
                        mood|=eMood.energy;
                        break;
                    case "excited":
                        mood|=eMood.excited;
                        break;
                    case "exhausted":
                        mood|=eMood.exhausted;
                        break;
                    case "freezy":
                        mood|=eMood.freezy;
                        break;
                    case "funny":
                        mood|=eMood.funny;
                        break;
                    case "happyness":
                        mood|=eMood.happyness;
                        break;
                    case "hot":
                        mood|=eMood.hot;
                        break;
                    case "humanity":
                        mood|=eMood.humanity;
                        break;
                    case "hungry":
                        mood|=eMood.hungry;
                        break;
                    case "intelligent":
                        mood|=eMood.intelligent;
                        break;
                    case "irritated":
                        mood|=eMood.irritated;
                        break;
                    case "lonely":
                        mood|=eMood.lonely;
                        break;
                    case "naiv":
                        mood|=eMood.naiv;
                        break;
                    case "playful":
                        mood|=eMood.playful;
                        break;
                    case "sad":
                        mood|=eMood.sad;
                        break;
                    case "shy":
                        mood|=eMood.shy;
                        break;
                    case "sleepy":
                    case "sleep":
                        mood|=eMood.sleepy;
                        break;
                    case "soziality":
                    case "sozial":
                        mood|=eMood.soziality;
                        break;
                    case "temperate":
                        mood|=eMood.temperate;
                        break;
                    case "toloud":
                        mood|=eMood.toLoud;
                        break;
                    case "toquiet":
                        mood|=eMood.toQuiet;
                        break;
                    case "usefull":
                        mood|=eMood.usefull;
                        break;
                    case "useless":
                        mood|=eMood.useless;
                        break;
                }
            }
            return mood;
        }

        /// <summary>
        /// An existing text is found by comparing lower-cased forms, with the new text also
        /// trimmed; a match gets the new mood and tags but keeps its stored text, and every call
        /// returns true.
        /// </summary>
        public bool Add(string Text, eMood Mood, ushort[] Tags)
        {
            string lowertext=Text.ToLower().Trim();
            foreach(ContentEntry e in _entries)
            {
                if(e.Text.ToLower()==lowertext)
                {
                    e.Mood=Mood;
                    e.Tags=Tags;
                    return true;
                }
            }
            // New texts are stored trimmed but keep their case.
            _entries.Add(new ContentEntry(Text.Trim(), Mood, Tags));
            return true;
        }
        public bool Add(string Text, string Mood, ushort[] Tags)
        {
            string lowertext=Text.ToLower().Trim();
            foreach(ContentEntry e in _entries)
            {
                if(e.Text.ToLower()==lowertext)
                {
                    e.Mood=GetMood(Mood);
                    e.Tags=Tags;
                    return true;
                }
            }
            _entries.Add(new ContentEntry(Text.Trim(), GetMood(Mood), Tags));
            return true;
        }

        /// <summary>
        /// Without tags, an existing entry keeps its tags and only the mood changes.
        /// </summary>
        public bool Add(string Text, eMood Mood)
        {
            string lowertext=Text.ToLower().Trim();
            foreach(ContentEntry e in _entries)
            {
                if(e.Text.ToLower()==lowertext)
                {
                    e.Mood=Mood;
                    return true;
                }
            }
            _entries.Add(new ContentEntry(Text.Trim(), Mood));
            return true;
        }
        /// <summary>
        /// An unrecognised mood word stores None, which no flag filter matches.
        /// </summary>
        public bool Add(string Text, string Mood)
        {
            string lowertext=Text.ToLower().Trim();
            foreach(ContentEntry e in _entries)
            {
                if(e.Text.ToLower()==lowertext)
                {
                    e.Mood=GetMood(Mood);
                    return true;
                }
            }
            _entries.Add(new ContentEntry(Text.Trim(), GetMood(Mood)));
            return true;
        }

    }
}

namespace Speech.text
{
    /// <summary>
    /// Each mood is one bit, so a value can hold several moods and filters test overlap with &amp;.
    /// All sets bits 0 to 30, which covers every named mood from bit 0 to bit 28.
    /// </summary>
    [Flags]
    public enum eMood
    {
        None=0,
        angry=1,
        aroused=2,
        hungry=4,
        happyness=8,
        funny=0b00010000,
        annoyed=0b00100000,
        irritated=0b01000000,
        bored=0b10000000,
        intelligent=0b0100000000,
        sleepy=0b1000000000,
        energy=1024,
        exhausted=2048,
        depressive=4096,
        sad=8192,
        useless=16384,
        usefull=32768,
        compfortable=65536,
        temperate=131072,
        shy=262144,
        excited=524288,
        toLoud=1048576,
        toQuiet=2097152,
        playful=4194304,
        naiv=8388608,
        freezy=16777216,
        hot=33554432,
        humanity=67108864,
        lonely=134217728,
        soziality=268435456,
        All=0b01111111_11111111_11111111_11111111
    }
}
