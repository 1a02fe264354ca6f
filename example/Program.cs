/*
 * Drives a personal boundary manager from standard input. Avatar "me" serves both as the origin
 * and as a registered item. Every input line applies at most one switch or move and then calls
 * Tick once, so blank or malformed lines still advance a frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Meldator.PersonalBoundary.Example
{
    public class Avatar : MonoBehaviour
    {
        public string avatarName;
    }

    /// <summary>
    /// Writes the avatar's name followed by " enters" or " exits", one console line per call.
    /// </summary>
    public class PrintingListener : IPersonalBoundaryListener<Avatar>
    {
        public void EnterPersonalBoundary(Avatar avatarThatEnteredBoundary)
        {
            Console.WriteLine(avatarThatEnteredBoundary.avatarName + " enters");
        }

        public void ExitPersonalBoundary(Avatar objectThatExitedBoundary)
        {
            Console.WriteLine(objectThatExitedBoundary.avatarName + " exits");
        }
    }

    public static class Program
    {
        // Plays the game's part: each line of standard input is one frame,
        // "NAME x y z" moves (and first creates) that avatar, "off" and "on" switch the boundary.
        public static void Main()
        {
            PersonalBoundrySettings settings = new PersonalBoundrySettings();
            PrintingListener listener = new PrintingListener();
            Dictionary<string, Avatar> avatars = new Dictionary<string, Avatar>();
            Avatar me = new Avatar { avatarName = "me" };
            PersonalBoundaryManager manager = new PersonalBoundaryManager(settings, me.transform);
            Register(me);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // This compares the raw line, so "on" with extra spaces is not a switch; it splits
                // into one word and passes as a frame with no change.
                if (line == "off" || line == "on")
                {
                    settings.enabled = line == "on";
                }
                else if (words.Length == 4)
                {
                    // "me" is already in the dictionary, so a line such as "me 1 0 0" moves the
                    // origin instead of creating an avatar.
                    if (!avatars.TryGetValue(words[0], out Avatar avatar))
                    {
                        avatar = new Avatar { avatarName = words[0] };
                        Register(avatar);
                    }
                    // Parsing uses the invariant culture, so decimals need a dot; a non-numeric
                    // coordinate makes float.Parse throw and ends the program.
                    avatar.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                }
                manager.Tick();
            }

            // Main can call this local function before its declaration, and it shares avatars,
            // manager and listener with Main.
            void Register(Avatar avatar)
            {
                avatars[avatar.avatarName] = avatar;
                manager.AddItemEffectedByPersonalBoundaries(new PersonalBoundaryAwareGameObject<Avatar>(avatar, listener));
            }
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
