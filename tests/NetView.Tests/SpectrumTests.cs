using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AuxControls;
using BraleTra.ServiceTypes;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The spectrum screens' cache: the runs a receiver's spectrum folder holds, as a run saves
    /// them (SpectrumBaseClient.CompleteSpectrum), walked by the cache navigation and loaded back
    /// as the screen loads them. (A run itself cannot finish under Mono: NetClient's spectrum runs
    /// call Dispatcher.Invoke(Action), which Mono lacks; the hub's side is in FeedTests.)
    /// </summary>
    public class SpectrumTests
    {
        /// <summary>
        /// Reads the file the navigation hands it, as the spectrum screen does.
        /// </summary>
        private class Loader : IFileLoader
        {
            public readonly List<ReceiverSpectrum> Loaded = new List<ReceiverSpectrum>();

            public void LoadFromFile(string filePath)
            {
                Loaded.Add((ReceiverSpectrum)Utilities.JsonDeserializeFromFile(typeof(ReceiverSpectrum), filePath));
            }

            public string Last
            {
                get { return Loaded.Last().title; }
            }
        }

        [Fact]
        public void CachedRunsAreWalkedOldestToNewest_TheNavigationOpensAtTheNewestOrAtTheNumberGiven()
        {
            var folder = Path.Combine(Path.GetTempPath(), "spectrums" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            var time = DateTime.UtcNow.AddHours(-1);
            foreach (var run in new[] { 2, 3, 1 })
            {
                var data = new SpectrumData(Bands.GlnL1);
                data.SpectrumPoints.Add(new SpectrumPoint { Number = 1, Spec = -90 - run });
                var path = Path.Combine(folder, "run" + run);
                Utilities.JsonSerializeToFile(new ReceiverSpectrum { title = "Test_" + run, Spectrums = new[] { data } }, path);
                File.SetLastWriteTimeUtc(path, time.AddMinutes(run));
            }

            var loader = new Loader();
            var navigation = new SpectrumsNavigation(loader, folder);
            Assert.Equal(3, navigation.Count());
            navigation.LoadCurrent();
            Assert.Equal("Test_3", loader.Last);
            Assert.True(navigation.IsLast());
            Assert.Equal(Bands.GlnL1, loader.Loaded.Last().Spectrums.Single().Band);
            Assert.Equal(-93, loader.Loaded.Last().Spectrums.Single().SpectrumPoints.Single().Spec);

            navigation.LoadFirst();
            Assert.Equal("Test_1", loader.Last);
            navigation.LoadPrevious();
            navigation.LoadNext();
            Assert.Equal(new[] { "Test_3", "Test_1", "Test_2" }, loader.Loaded.Select(s => s.title));

            new SpectrumsNavigation(loader, folder, 1).LoadCurrent();
            Assert.Equal("Test_2", loader.Last);
            new SpectrumsNavigation(loader, folder, 7).LoadCurrent();
            Assert.Equal("Test_3", loader.Last);

            var empty = new SpectrumsNavigation(loader, Path.Combine(folder, "none"));
            empty.LoadCurrent();
            Assert.Equal(0, empty.Count());
            Assert.Null(empty.CurrentPath());
            Assert.Equal(5, loader.Loaded.Count);
        }
    }
}
