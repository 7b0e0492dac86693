/*
 * One text item with a mood flag mask, a list of numeric tags without repeats, and an optional
 * pronunciation that falls back to the text. AddTag, RemoveTag, the Tags setter and the tagged
 * constructor all keep the tag list free of repeats. HasTags is the check that the tag filters in
 * Contents rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Speech.text
{
    public class ContentEntry
    {
        private eMood _mood;
        private string _text;
        private string _pronounced;
        private List<ushort> _tags;
        private float _score;

        /// <summary>
        /// Without a mood the entry gets All, so it matches any mood filter.
        /// </summary>
        public ContentEntry(string Text)
        {
            _text=Text;
            _mood=eMood.All;
            _tags=new List<ushort>();
        }
        public ContentEntry(string Text, eMood Mood)
        {
            _text=Text;
            _mood=Mood;
            _tags=new List<ushort>();
        }
        /// <summary>
        /// Distinct drops repeated tags, so {3, 3, 5} is stored as {3, 5}; a null array throws.
        /// </summary>
        public ContentEntry(string Text, eMood Mood, ushort[] Tags)
        {
            _text=Text;
            _mood=Mood;
            _tags=new List<ushort>(Tags.Distinct());
        }
        public void AddTag(ushort s)
        {
            if(!_tags.Contains(s))
            {
                _tags.Add(s);
            }
        }
        public int TagCount
        {
            get
            {
                return _tags.Count;
            }
        }
        public void RemoveTag(ushort tag)
        {
            // Remove takes out the single occurrence, since the list never holds a tag twice.
            _tags.Remove(tag);
        }
        /// <summary>
        /// The getter returns a copy, and the setter drops repeats as the constructor does.
        /// </summary>
        public ushort[] Tags
        {
            get
            {
                return _tags.ToArray();
            }
            set
            {
                _tags=new List<ushort>(value.Distinct());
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

        public eMood Mood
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

        public string Pronounced
        {
            get
            {
                // A set pronunciation is returned; without one the getter falls back to Text.
                if(_pronounced=="")
                {
                    if(GeneratePronounce())
                        return _pronounced;
                }
                return string.IsNullOrEmpty(_pronounced) ? _text : _pronounced;
            }
            set => _pronounced=value;
        }

        public bool HasTags(ushort tag)
        {
            return _tags.Contains(tag);
        }


        /// <summary>
        /// Every listed tag must be present, and an empty array returns true.
        /// </summary>
        public bool HasTags(ushort[] tags)
        {
            foreach(ushort tag in tags)
                if(!_tags.Contains(tag))
                    return false;

            return true;
        }

        public override string ToString()
        {
            return _text;
        }

        /// <summary>
        /// Always false, so Pronounced falls back to Text unless a pronunciation is set.
        /// </summary>
        private bool GeneratePronounce()
        {
            return false;
        }





    }
}
