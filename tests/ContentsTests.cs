/*
 * Checks the Contents collection of texts with mood flags and numeric tags: loading it from a JSON
 * file through the Serializer, picking texts by mood name, flag and tags, parsing mood spellings,
 * and adding or updating entries. Picks that may vary are sampled into a set and compared with the
 * set of texts expected to be possible.
 */
using System.Collections.Generic;
using System.Fire.Serialize;
using System.IO;
using Speech.text;
using Xunit;

namespace Speech.Tests
{
    public class ContentsTests
    {
        /// <summary>
        /// Traurig is sad with tags 1 and 2, Gelangweilt is sad and bored with tag 1, and Wütend is
        /// angry with tag 2; the mood and tag tests rely on these overlaps.
        /// </summary>
        private static Contents Sample()
        {
            Contents c = new Contents();
            c.Add("Traurig", eMood.sad, new ushort[] { 1, 2 });
            c.Add("Gelangweilt", eMood.sad | eMood.bored, new ushort[] { 1 });
            c.Add("Wütend", eMood.angry, new ushort[] { 2 });
            return c;
        }

        private static HashSet<string> Picks(System.Func<string> pick)
        {
            HashSet<string> seen = new HashSet<string>();
            // With 200 draws, a text that can be picked is all but sure to appear, so an equal set
            // shows exactly those texts are possible.
            for(int i = 0; i < 200; i++) seen.Add(pick());
            return seen;
        }

        [Fact]
        public void FileReadAsMainReadsJokesKeepsEntries()
        {
            string file = Path.Combine(Path.GetTempPath(), "jokes-" + Path.GetRandomFileName() + ".bpc");
            // The asserts below rely on Mood 8192 meaning sad and 16 meaning funny; the second
            // entry has no Pronounced.
            File.WriteAllText(file, "{\"Entries\":[{\"Text\":\"Witz\",\"Pronounced\":\"Vitz\",\"Mood\":8192,\"Tags\":[3,4]},{\"Text\":\"Noch einer\",\"Mood\":16,\"Tags\":[]}]}");

            Contents c = Serializer.DeserializeObject<Contents>(file);
            File.Delete(file);

            Assert.Equal(2, c.Count);
            Assert.Equal("Witz", c.Entries[0].Text);
            Assert.Equal(eMood.sad, c.Entries[0].Mood);
            Assert.Equal(new ushort[] { 3, 4 }, c.Entries[0].Tags);
            Assert.Equal("Vitz", c.Entries[0].Pronounced);
            Assert.Equal("Noch einer", c.getText("funny"));
            // The file was deleted above, so this checks that a missing file gives null.
            Assert.Null(Serializer.DeserializeObject<Contents>(file));
        }

        [Fact]
        public void MoodPickGivesEveryMatchingEntryAndNoOther()
        {
            Contents c = Sample();

            Assert.Equal(new HashSet<string> { "Traurig", "Gelangweilt" }, Picks(() => c.getText("sad")));
            // eMood.None restricts nothing, so every entry can be picked.
            Assert.Equal(new HashSet<string> { "Traurig", "Gelangweilt", "Wütend" }, Picks(() => c.getText(eMood.None)));
            // An unknown mood name gives an empty string, not null.
            Assert.Equal("", c.getText("hungry"));
        }

        [Fact]
        public void MoodNamesParseInOtherSpellingsAndCases()
        {
            Contents c = new Contents();
            c.Add("A", eMood.angry);
            c.Add("S", eMood.sleepy);
            c.Add("Z", eMood.soziality);
            c.Add("L", eMood.toLoud);

            // Each mood has one entry here, so one call is enough to show which mood a spelling
            // parsed to.
            Assert.Equal("A", c.getText("Mad"));
            Assert.Equal("S", c.getText("SLEEP"));
            Assert.Equal("Z", c.getText("sozial"));
            Assert.Equal("L", c.getText("toLoud"));
        }

        [Fact]
        public void TagPicksNeedAllTagsAndUnknownNamesFallBack()
        {
            Contents c = Sample();

            // Only Traurig carries both 1 and 2; Gelangweilt has only 1, so every given tag must
            // match.
            Assert.Equal(new HashSet<string> { "Traurig" }, Picks(() => c.getText("sad", new ushort[] { 1, 2 })));
            Assert.Equal(new HashSet<string> { "Traurig", "Gelangweilt" }, Picks(() => c.getText("sad", "unbekannt")));
        }

        [Fact]
        public void AddUpdatesMatchingTextOrAddsEntry()
        {
            Contents c = Sample();

            // The text is trimmed and compared without case, so this updates Traurig's mood and
            // tags but keeps its stored spelling; the next Add without tags changes only the mood
            // and leaves tags {7}.
            c.Add(" TRAURIG ", eMood.funny, new ushort[] { 7 });
            c.Add("traurig", eMood.hot);
            c.Add("Neu", "sad");

            Assert.Equal(4, c.Count);
            Assert.Equal("Traurig", c.Entries[0].Text);
            Assert.Equal(eMood.hot, c.Entries[0].Mood);
            Assert.Equal(new ushort[] { 7 }, c.Entries[0].Tags);
            Assert.Equal(eMood.sad, c.Entries[3].Mood);
        }
    }
}
