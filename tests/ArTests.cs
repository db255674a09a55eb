/*
 * Drives the AR view of an owned item through the shell. The first test taps the row's AR button
 * and reads the download percentages from the screen. It then checks the files saved and the index
 * entry, checks where the marker stands, and taps the marker to place the model. The second test
 * opens the same item a second time and expects no progress and no new file requests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The AR view of an owned item, opened from its collection row.</summary>
    public class ArTests : ServerTest
    {
        /// <summary>Taps the row's AR button and waits for the marker; returns the download percentages shown meanwhile.</summary>
        List<int> OpenAr(string goods)
        {
            // Percentages are read from every screen seen before the marker appears, including the
            // screen the first tap returns. The screen that shows the marker is not scanned.
            var shown = new List<int>();
            string screen = Shell.Execute($"tap {goods}/InteractBtn");
            Until(() =>
            {
                shown.AddRange(Regex.Matches(screen, "text_progressB \"(\\d+)%\"").Select(m => int.Parse(m.Groups[1].Value)));
                return (screen = Shell.Execute("screen")).Contains("plane_Prefab(Clone)");
            });
            return shown;
        }

        /// <summary>Taps the marker once the hand hint shows; returns the screen.</summary>
        string Place()
        {
            // The marker is tapped only after the hand hint is on screen.
            WaitFor("ArSceneUI/Hand [image]");
            return Shell.Execute("tap plane_Prefab(Clone)");
        }

        [Fact]
        public void TheArButtonDownloadsAndIndexesTheFilesAndATapOnTheMarkerPlacesTheModel()
        {
            LogIn("13800000001");
            Shell.Execute("tap CollectionBtn");
            WaitFor("星河·初见/InteractBtn");
            List<int> shown = OpenAr("星河·初见");
            // At least two readings are expected, and the last must be higher than the first, so
            // the progress visibly rose. The readings themselves serve as the failure message.
            Assert.True(shown.Count >= 2 && shown.Last() > shown.First(), string.Join(",", shown));
            Assert.Contains("POST api/goods/file", ServerText);
            string dir = Path.Combine(Application.persistentDataPath, "modelres", "1");
            // Sorting the names makes the comparison independent of the order the directory lists
            // them in.
            Assert.Equal(new[] { "config.json", "model.ab", "texture.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            // Single requires exactly one file ending in "arfiletable" anywhere under DataDir.
            string index = File.ReadAllText(Directory.GetFiles(DataDir, "*arfiletable", SearchOption.AllDirectories).Single());
            Assert.Contains("\"name\":\"model.ab\"", index);

            // The marker stands on the ground, 20 to 39 below the camera, under the screen's centre, once the hand hint shows.
            WaitFor("ArSceneUI/Hand [image]");
            Vector3 ground = Player.Shell.Named("ArSceneUI/ground").Single().transform.position;
            Vector3 marker = Player.Shell.Named("plane_Prefab(Clone)").Single().transform.position;
            Assert.InRange(ground.y, -39, -20);
            // The marker is at ground height, and its z equals the ground's depth below the
            // camera. A ground at y = -25 puts the marker at z = 25, checked to three decimals.
            Assert.Equal(ground.y, marker.y, 3);
            Assert.Equal(-ground.y, marker.z, 3);
            Assert.DoesNotContain("MenuUI", Shell.Execute("screen"));

            string screen = Place();
            // The model appears at the marker's position with scale 10. The marker and the hand
            // hint are then gone.
            Assert.Contains($"arPlaneMgr/Trackables/arInteraction/Model_1(Clone) [3d at {marker} scale 10]", screen);
            Assert.DoesNotContain("plane_Prefab(Clone)", screen);
            Assert.DoesNotContain("ArSceneUI/Hand", screen);

            screen = Shell.Execute("tap ReturnTopBar");
            Assert.DoesNotContain("ArSceneUI", screen);
            Assert.Contains("MenuUI/CollectionBtn", WaitFor("星河·初见/InteractBtn"));
        }

        [Fact]
        public void OpeningTheSameItemAgainLoadsItFromTheIndexWithoutADownload()
        {
            LogIn("13800000001");
            Shell.Execute("tap CollectionBtn");
            WaitFor("星河·初见/InteractBtn");
            OpenAr("星河·初见");
            Place();
            Shell.Execute("tap ReturnTopBar");
            WaitFor("星河·初见/InteractBtn");
            // Counts the file-list and file requests made so far, so the second opening can be
            // compared against them.
            int requests = Regex.Matches(ServerText, "api/goods/file|files/ar/").Count;

            // An empty list means no download progress was shown at all.
            Assert.Empty(OpenAr("星河·初见"));
            Assert.Contains("arInteraction/Model_1(Clone)", Place());
            Assert.Equal(requests, Regex.Matches(ServerText, "api/goods/file|files/ar/").Count);
        }
    }
}
