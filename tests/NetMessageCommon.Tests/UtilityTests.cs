/*
 * Unit tests for helpers: profiling probes and statistics, MD5 lists of a directory, shared
 * memory, culture-independent time strings, natural periods, random draws without repetition,
 * time-limited items and XML round trips. The file and shared-memory tests put a new Guid in their
 * names, so each run uses its own directory and memory block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CommonDll.CommonUtils.Profermance;
using NetMessageCommon;
using Xunit;

namespace NetMessageCommon.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void ProbesAddUpTheTimeBetweenStartAndStop()
        {
            ProfermanceManager manager = new ProfermanceManager();
            manager.StartProbe("load");
            Thread.Sleep(30);
            manager.StopProbe("load");
            Assert.True(manager.HasProbe("load"));
            // The check allows 5 ms below the 30 ms slept, leaving room for timer granularity.
            Assert.True(manager.TotalElapsed("load") >= 25);
            // Assert.Throws needs exactly Exception, so stopping a probe that was never started
            // must throw that type itself.
            Assert.Throws<Exception>(() => manager.StopProbe("never started"));

            // Records of 2 and 4 give a count of 2 and an average of (2 + 4) / 2 = 3; the shared
            // Instance is read under a name used only here.
            ProfermanceStatisticsManger.Instance.AddRecord("utility test", 2);
            ProfermanceStatisticsManger.Instance.AddRecord("utility test", 4);
            ProfermanceStatistics statistics = ProfermanceStatisticsManger.Instance.Get("utility test");
            Assert.Equal(2, statistics.TotalCount);
            Assert.Equal(3, statistics.AverageTime);
        }

        [Fact]
        public void Md5ListOfADirectoryIsSavedAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "md5test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "abc");
            // b.bin is there to be left out: filtering on "txt" leaves one entry, a.txt.
            File.WriteAllText(Path.Combine(dir, "b.bin"), "skip");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Util.GetMD5HashFromFile(Path.Combine(dir, "a.txt")));

            List<MD5Util.FileMD5Info> list = MD5Util.GenerateFileMD5InfoListOfDirectory(dir, "txt");
            MD5Util.SaveFileMD5InfoListToXmlFile(Path.Combine(dir, "md5list.xml"), list);
            List<MD5Util.FileMD5Info> back;
            MD5Util.LoadFileMD5InfoListFromXmlFile(Path.Combine(dir, "md5list.xml"), out back);
            Assert.Equal("a.txt", Assert.Single(back).fileName);

            string listMd5 = MD5Util.GenerateMd5OfFileMD5InfoListForDirectory(dir);
            // "v1" is saved as the description and comes back through the desc out-parameter.
            MD5Util.SaveMd5OfFileMD5InfoListToXmlFile(Path.Combine(dir, "md5.xml"), "v1", listMd5);
            string desc, md5;
            Assert.True(MD5Util.LoadMd5OfFileMD5InfoListFromXmlFile(Path.Combine(dir, "md5.xml"), out desc, out md5));
            Assert.Equal("v1", desc);
            Assert.Equal(listMd5, md5);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Sequential layout fixes the field order of the bytes in the shared block; the reader
        /// must use the same struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SharedValue
        {
            public int count;
            public double rate;
        }

        [Fact]
        public void SharedMemoryCarriesAValueBetweenWriterAndReader()
        {
            string name = "test_" + Guid.NewGuid().ToString("N");
            Assert.True(ProcessMessageUtil.SetShareMem(name, new SharedValue { count = 42, rate = 1.5 }));
            SharedValue read = ProcessMessageUtil.GetShareMem<SharedValue>(name);
            Assert.Equal(42, read.count);
            Assert.Equal(1.5, read.rate);
        }

        [Fact]
        public void TimeStringsSurviveACultureWithAnotherDateSeparator()
        {
            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                // de-DE uses '.' as its date separator and ',' as its decimal mark, so a format
                // that relied on the current culture would not read back the same.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // 1,234,567 ticks add 0.1234567 s, so the round trip must keep all seven
                // fractional digits.
                DateTime now = new DateTime(2026, 12, 18, 11, 30, 5).AddTicks(1234567);
                Assert.Equal(now, TimeUtil.StringToDateTime(TimeUtil.DateTimeToString(now)));
                Assert.Equal(DateTime.MinValue, TimeUtil.StringToDateTime("not a time"));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void NaturePeriodsStartAtTheirBoundary()
        {
            // From 23:59, one second past the next midnight is a new daily period while 23:59:59
            // the same day is not; the next monthly period from a December time is the first of
            // January of the following year.
            DateTime last = new DateTime(2026, 12, 18, 23, 59, 0);
            Assert.True(PeriodUtil.IsNewNaturePeriod(new DateTime(2026, 12, 19, 0, 0, 1), last, PeriodType.Daily));
            Assert.False(PeriodUtil.IsNewNaturePeriod(new DateTime(2026, 12, 18, 23, 59, 59), last, PeriodType.Daily));
            Assert.Equal(new DateTime(2027, 1, 1), PeriodUtil.GetNextNaturePeriodTime(last, PeriodType.Monthly));
        }

        [Fact]
        public void RandomDrawsEveryIdOnceThenReportsNoneLeft()
        {
            // hits starts null and is passed by ref on every call, carrying what has been drawn;
            // five draws from 1..5 must cover each id once, and a sixth returns IntInvalid.
            List<RandomUtil.RandomHit> hits = null;
            HashSet<int> drawn = new HashSet<int>();
            for (int i = 0; i < 5; i++)
            {
                drawn.Add(RandomUtil.Random(1, 5, ref hits));
            }
            Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5 }, drawn);
            Assert.Equal(ConstantUtil.IntInvalid, RandomUtil.Random(1, 5, ref hits));
            // Cutting to 6 keeps three characters and adds "...", six in total.
            Assert.Equal("abc...", StringUtil.CutOff("abcdefgh", 6));
        }

        private class Offer : TimeLimitData
        {
            /// <summary>
            /// Counts OnUpdate calls so the test can see whether an update reached the item.
            /// </summary>
            public int Updates;
            protected override void OnUpdate(DateTime now) { Updates++; }
            protected override void OnExpired() { }
            public override void OnWantToRemove() { }
        }

        private class Offers : TimeLimitDataManager<Offer>
        {
            protected override void OnUpdate(DateTime now) { }
        }

        [Fact]
        public void TimeLimitedItemsAreDroppedOncePastTheirLimit()
        {
            Offers offers = new Offers();
            // With a limit of 60, an update 30 s ahead is within it and calls OnUpdate once; one
            // 61 s ahead is past it, so the item is marked expired and leaves the manager.
            offers.Init(60);
            Offer offer = new Offer();
            offers.Add(offer);
            offers.Update(TimeUtil.NowDateTime().AddSeconds(30));
            Assert.Equal(1, offer.Updates);
            offers.Update(TimeUtil.NowDateTime().AddSeconds(61));
            Assert.True(offer.Expired);
            Assert.Empty(offers.TimeLimitDatas);

            // A List<int> goes to XML bytes and back with its items unchanged.
            byte[] xml = XmlUtil.serializeObject(new List<int> { 3, 4 });
            Assert.Equal(new List<int> { 3, 4 }, (List<int>)XmlUtil.deserializeObject(typeof(List<int>), xml));
        }
    }
}
