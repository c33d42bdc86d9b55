using System;
using System.IO;
using System.Linq;
using Jam.Jukai.Player;
using UnityEngine;
using Xunit;

namespace Jukai.Tests
{
    /** The game's jobs, typed into the player as a user would. One class: the engine is one per process. */
    public class GameTests
    {
        /** Title, shutter, line A, walk intro, first look, then the view back in the present (15.9 s). */
        private static readonly string[] Intro = { "0.1 Space", "0.1", "10", "0.1 Mouse1", "5.6" };

        /** Space at the spot, the walk into its sequence, the memory, the fade and the switch back. */
        private static readonly string[] Memory = { "0.1 Space", "0.1", "1", "0.3 W", "6", "1.6" };

        /** From the start to the can spot, through the can and chair memories, to the statue spot. */
        private static readonly string[] ToStatue = new[] { "0.5 D" }.Concat(Memory).Concat(new[] { "0.3 W" }).Concat(Memory).Concat(new[] { "0.3 W" }).ToArray();

        [Fact]
        public void introLeadsFromTheTitleToTheRunningGame()
        {
            var lines = play("site", "0.1 Space", "0.1", "10", "0.1 Mouse1", "5.6");
            Assert.Equal(("SwitchIntro", "Present", "1.00"), (at(lines[0], "stage"), at(lines[0], "state"), at(lines[0], "mask")));
            Assert.StartsWith("Title:1.00,SwitchIntro:1.00", at(lines[0], "texts"));
            Assert.Equal(("Switching", "PastCamera"), (at(lines[1], "state"), at(lines[1], "cam")));
            Assert.Equal(("WalkIntro", "0.00"), (at(lines[2], "stage"), at(lines[2], "mask")));
            Assert.Equal("LineA1:0.00,LineA2:0.00,WalkIntro1:1.00,WalkIntro2:1.00", at(lines[2], "texts"));
            Assert.Equal(("Running", "LineA1:0.00,LineA2:0.00"), (at(lines[3], "stage"), at(lines[3], "texts")));
            Assert.Equal(("Present", "1.00"), (at(lines[4], "state"), at(lines[4], "height")));
        }

        [Fact]
        public void walkAndLookMoveTheCharacterUntilTheWall()
        {
            var lines = play("site", Intro.Concat(new[] { "0.3 D", "0.1 Mouse1 ~30,-10", "0.3 W", "0.1 Mouse1 ~-30,0", "1 S" }).ToArray());
            Assert.Equal("3.00,1.00,0.00", at(lines[5], "pos"));
            Assert.Equal("1.00,0.00,0.00", at(lines[6], "facing"));
            Assert.Equal("6.00,1.00,0.00", at(lines[7], "pos"));
            Assert.Equal("6.00,1.00,-3.99", at(lines[9], "pos"));
        }

        [Fact]
        public void switchGoesToThePastAndComesBackAfterTheVision()
        {
            var lines = play("site", Intro.Concat(new[] { "0.1 Space", "0.1", "1", "3", "1" }).ToArray());
            Assert.Equal(("Switching", "PastCamera"), (at(lines[6], "state"), at(lines[6], "cam")));
            Assert.Equal(("Past", "1", "0.00"), (at(lines[7], "state"), at(lines[7], "track"), at(lines[7], "height")));
            Assert.Equal(("Switching", "PresentCamera"), (at(lines[8], "state"), at(lines[8], "cam")));
            Assert.Equal(("Present", "0", "1.00"), (at(lines[9], "state"), at(lines[9], "track"), at(lines[9], "height")));
        }

        [Fact]
        public void itemsArePickedUpAndSetOnTheirTarget()
        {
            var lines = play("site", Intro.Concat(new[]
            {
                "0.3 A", "0.1 Mouse0", "0.1", "0.3 D", "0.1 Mouse0", "0.6", "0.3 A", "0.1 Mouse0", "0.6",
                "0.3 D", "0.1 Mouse0", "0.1", "0.1 Mouse1 ~60,0", "0.1 Mouse0", "0.1"
            }).ToArray());
            Assert.Equal("can't pick up 4", lines[7]);
            Assert.Equal("Pedestal", at(lines[8], "gone"));
            Assert.Equal("1", at(lines[11], "held"));
            Assert.Equal(("none", "Stone,Pedestal"), (at(lines[14], "held"), at(lines[14], "gone")));
            Assert.Equal("too far!", lines[17]);
            Assert.Equal("can't pick up 3", lines[21]);
        }

        [Fact]
        public void memoriesPlayAndLightTheStatueAfterCanAndChair()
        {
            var lines = play("site", Intro.Concat(new[] { "0.5 D" }).Concat(Memory).ToArray());
            Assert.Equal("triggered a memory", lines[7]);
            Assert.Equal(("FlashBack", "1", "2.00", "Chair"), (at(lines[8], "stage"), at(lines[8], "level"), at(lines[8], "blur"), at(lines[8], "lit")));
            Assert.Equal(("PostFlashBackMask", "Past"), (at(lines[11], "stage"), at(lines[11], "state")));
            Assert.Equal(("Running", "Present", "0.00"), (at(lines[12], "stage"), at(lines[12], "state"), at(lines[12], "mask")));

            lines = play("site", Intro.Concat(ToStatue).ToArray());
            Assert.Equal(("2", "1.33", "Statue"), (at(lines.Last(), "level"), at(lines.Last(), "blur"), at(lines.Last(), "lit")));
        }

        [Fact]
        public void statueMemoryPlaysItsTrackAndSendsAirplanes()
        {
            var lines = play("site", Intro.Concat(ToStatue).Concat(new[] { "0.1 Space", "0.1", "1", "0.3 W", "3" }).ToArray());
            var last = lines.Length - 1;
            Assert.Equal(("3", "none", "0"), (at(lines[last - 2], "track"), at(lines[last - 2], "lit"), at(lines[last - 2], "planes")));
            Assert.Equal(("FlashBack", "3", "2"), (at(lines[last], "stage"), at(lines[last], "track"), at(lines[last], "planes")));

            // out of its sequence and back in after the memory ends, before the sequence hides: no second begin
            lines = play("site", Intro.Concat(ToStatue).Concat(new[] { "0.1 Space", "0.1", "1", "0.3 W", "30.2", "0.5", "0.2 S", "0.2 W" }).ToArray());
            Assert.Equal(("Switching", "5.00,1.00,15.00"), (at(lines.Last(), "state"), at(lines.Last(), "pos")));
            Assert.False(Engine.Objects.First(o => o.name == "StatueSound").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void escapeEndsTheRun()
        {
            var lines = play("site", "0.1 Escape", "0.1", "0.1");
            Assert.Equal(2, lines.Length);
            Assert.Equal("0.13", at(lines[1], "time"));
        }

        [Fact]
        public void prototypeShutterClosesAndOpensOverAndOver()
        {
            var lines = play("switch", "0.5", "0.5", "0.5", "0.5", "1");
            Assert.Equal(new[] { "0.50", "0.00", "0.50", "1.00", "0.00" }, lines.Select(l => at(l, "height")));
            Assert.Equal(new[] { "32.20", "0.00", "32.20", "60.00", "0.00" }, lines.Select(l => at(l, "fov")));
        }

        private static string[] play(string scene, params string[] steps)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Program.run(scene, new StringReader(string.Join("\n", steps)));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string at(string line, string key)
        {
            return line.Split(' ').First(word => word.StartsWith(key + "=")).Substring(key.Length + 1);
        }
    }
}
