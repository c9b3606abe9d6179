/*
 * Starts demo scenes with TestGame, moves simulated time forward with "wait" commands, and checks
 * object positions, the Show() dump, or what a scene writes to standard error. Each game is
 * disposed by its using block, even when an assert fails.
 */
using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DemoTests
    {
        [Fact]
        public void J27_BasicsMovesTheCubesBackAndForth()
        {
            using (TestGame game = new TestGame().Start("Basics"))
            {
                // CubeA is at the same place after 0.5 s and again after 1.5 s in all, which is
                // what shows the back-and-forth.
                game.Do("wait 0.5");
                Assert.Equal(new Vector3(-2, 1, 0), Driver.Find("CubeA").transform.position);
                Assert.Equal(new Vector3(0, 1, 0), Driver.Find("CubeB").transform.position);
                game.Do("wait 1");
                Assert.Equal(new Vector3(-2, 1, 0), Driver.Find("CubeA").transform.position);
            }
        }

        [Fact]
        public void J27_SequenceRisesTurnsSquashesDriftsAndLoops()
        {
            using (TestGame game = new TestGame().Start("Sequences"))
            {
                // The drift on X was inserted over the sequence's Duration(), 2 seconds.
                game.Do("wait 1");
                // The drift moves X by 4 units over 2 seconds, so X is 2.0 after 1 s and 4.0 after
                // 2 s. By 8 s the loop has put every value back.
                Assert.Contains("Target: at (2.0, 2.0, 0.0) rotation (0.0, 135.0, 0.0) scale (1.0, 1.0, 1.0)", game.Show());
                game.Do("wait 1");
                Assert.Contains("Target: at (4.0, 2.0, 0.0) rotation (0.0, 135.0, 0.0) scale (1.0, 0.2, 1.0)", game.Show());
                game.Do("wait 6");
                Assert.Contains("Target: at (0.0, 0.0, 0.0) rotation (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0)", game.Show());
            }
        }

        [Fact]
        public void J28_JsonSamplesRoundTripTheirObject()
        {
            // Standard error is captured here and restored in finally, even if Start throws.
            TextWriter error = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                using (TestGame game = new TestGame().Start("JsonSamples"))
                {
                    game.Do("wait 0.1");
                }
            }
            finally
            {
                Console.SetError(error);
            }
            // The line that is exactly "4" anchors the check. The next line is Base64 BSON, whose
            // first four bytes hold its total length as a little-endian Int32. The line after that
            // is the object's name.
            string[] lines = log.ToString().Split('\n');
            int count = Array.IndexOf(lines, "4");
            Assert.True(count >= 0);
            byte[] bson = Convert.FromBase64String(lines[count + 1]);
            Assert.Equal(bson.Length, BitConverter.ToInt32(bson, 0));
            Assert.Equal("Simple Object", lines[count + 2]);
        }
    }
}
