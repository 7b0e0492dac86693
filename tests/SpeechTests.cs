/*
 * Checks SpeechExecute and SpeechCache: Say fills placeholders, trims and lowercases text, keeps
 * one cache entry per text with a wav file under ./temp and writes speech.cah. Also covers cache
 * lookups, refused file names, the generated file name shape, German spoken clock times and date
 * tokens.
 */
using System;
using System.IO;
using Speech.text;
using Xunit;

namespace Speech.Tests
{
    public class SpeechTests
    {
        [Fact]
        public void SayStoresFormattedTextOnceAndKeepsItInSpeechCah()
        {
            // Removing speech.cah and resetting the static cache keeps entries from other tests
            // out of the single-entry check.
            File.Delete("speech.cah");
            SpeechExecute.Cache = new SpeechCache();
            SpeechExecute.Init();

            SpeechExecute.Say("  Im Jahr {now.y} ");
            // Saying the same text again must not add a second entry.
            SpeechExecute.Say("  Im Jahr {now.y} ");

            SpeechCacheEntry e = Assert.Single(SpeechExecute.Cache.Entry);
            // "  Im Jahr {now.y} " becomes "im jahr " plus the current year.
            Assert.Equal("im jahr " + DateTime.Now.Year, e.Text);
            Assert.Matches(@"^\./temp/.+\.wav$", e.File);

            SpeechCache loaded = new SpeechCache();
            Assert.True(loaded.Load("speech.cah"));
            SpeechCacheEntry l = Assert.Single(loaded.Entry);
            Assert.Equal(e.Text, l.Text);
            Assert.Equal(e.File, l.File);
        }

        [Fact]
        public void CacheFindsByTextAndBySharedMoodBit()
        {
            SpeechCache cache = new SpeechCache();
            cache.Add("Hallo", eMood.sad | eMood.funny);

            Assert.NotNull(cache.find(" HALLO "));
            // funny is one of the stored bits; angry shares none, and None has no bits, so neither
            // finds the entry.
            Assert.NotNull(cache.find("hallo", eMood.funny));
            Assert.Null(cache.find("hallo", eMood.angry));
            Assert.Null(cache.find("hallo", eMood.None));
        }

        [Fact]
        public void SaveAndLoadRefuseMissingOrEmptyFileNames()
        {
            SpeechCache cache = new SpeechCache();
            cache.Add("Hallo");

            Assert.False(cache.Load("missing.cah"));
            Assert.False(cache.Load(""));
            Assert.False(cache.Save(""));
            // Failed loads leave the entries already in the cache.
            Assert.NotNull(cache.find("hallo"));
        }

        [Fact]
        public void GeneratedFileNameHasFixedShape()
        {
            Assert.Matches(@"^[a-zA-Z0-9]{10}_[a-zA-Z0-9]{4}[0-9]{6}\.wav$", new SpeechCache().generateFileName("wav"));
        }

        /// <summary>
        /// 9:00 gives Punkt, :15 and :30 and :45 name a quarter or half and, for the last two, the
        /// next hour; 11:30 uses the word zwölf while 14:30 gives the digit 3; 9:52 counts 8
        /// minutes to 10, and 9:20 reads as hour Uhr minute.
        /// </summary>
        [Theory]
        [InlineData(9, 0, "Punkt 9 Uhr")]
        [InlineData(9, 1, "9 Uhr")]
        [InlineData(9, 15, "Viertel nach 9")]
        [InlineData(11, 30, "Halb zwölf")]
        [InlineData(14, 30, "Halb 3")]
        [InlineData(14, 45, "Viertel vor 3")]
        [InlineData(9, 52, "8 vor 10")]
        [InlineData(9, 20, "9 Uhr 20")]
        public void TimeFormatSpeaksGermanClockTime(int hour, int minute, string spoken)
        {
            Assert.Equal(spoken, SpeechFormat.TimeFormat(new DateTime(2026, 3, 2, hour, minute, 0)));
        }

        [Fact]
        public void FormatFillsNowTokensAndLeavesOtherPlaceholders()
        {
            DateTime now = DateTime.Now;
            string expected = SpeechFormat.DayOfWeek(now.DayOfWeek) + " " + now.Day + "." + now.Month + " " + SpeechFormat.getMonthName(now.Month) + " " + now.Year + " {person.name}";

            // now tokens are replaced, while {person.name} stays as written.
            Assert.Equal(expected, SpeechFormat.Format("{now.w} {now.d}.{now.m} {now.monthname} {now.y} {person.name}"));
        }
    }
}
