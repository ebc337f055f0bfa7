/*
 * Writes iPoker hand histories into an XML archive file. If the file does not exist, it is created
 * with an XML declaration and the general header taken from the first hand. Each hand's game
 * element is then appended on its own line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using Logger = Common.Logger;

namespace ZenreVex.Import
{
    public class IPokerArchiveHelper
    {
        public static void WriteHandsIntoFile(string fileName, IEnumerable<Hand> hands)
        {
            Hand prevHand = null;
            StreamWriter sw = null;

            try
            {
                foreach (Hand hand in hands)
                {
                    // The header is written once, and only when the file is absent; an existing
                    // file just gets more hands appended.
                    if (prevHand == null && !File.Exists(fileName))
                    {
                        int headerStart = hand.HHString.IndexOf("<general>", StringComparison.Ordinal);
                        // Adding the closing tag's length makes the cut include the whole closing
                        // tag. If either tag is missing, Substring throws, and the catch below
                        // logs it.
                        int headerEnd = hand.HHString.IndexOf("</general>", StringComparison.Ordinal) + "</general>".Length;
                        File.WriteAllText(fileName, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + "\n" +
                                                    hand.HHString.Substring(headerStart, headerEnd - headerStart));
                    }


                    prevHand = hand;
                    if (sw == null)
                    {
                        // The append stream is opened after any header write, so WriteAllText
                        // finishes before the stream holds the file.
                        sw = File.AppendText(fileName);
                    }

                    WtiteHand(sw, hand);
                }
            }
            catch (Exception e)
            {
                // Failures are logged, not thrown, and hands already written stay in the file.
                Logger.Main.LogExceptionUnique("In WriteHandsIntoFile", e, "writehands", Level.Warning);
            }
            finally
            {
                sw?.Dispose();
            }
        }

        public static void WtiteHand(StreamWriter sw, Hand hand)
        {
            int gameStart, gameEnd;

            gameStart = hand.HHString.IndexOf("<game gamecode=", StringComparison.Ordinal);
            // The search for the closing tag starts at gameStart, so only the first game element
            // in the string is written.
            gameEnd = hand.HHString.IndexOf("</game>", gameStart, StringComparison.Ordinal) + "</game>".Length;

            sw.WriteLine(hand.HHString.Substring(gameStart, gameEnd - gameStart));
        }
    }
}
