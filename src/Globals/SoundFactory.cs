/*
 * Plays wave files from a Sounds folder, either by file name or by an Sfx value mapped to a file
 * name. Each file gets one SoundPlayer, cached under its normalised name and reused on later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;

namespace Misadex.ConsoleMvp.Globals
{
    public static class SoundFactory
    {
        public static bool Play(string sound)
        {
            // Trimming and lower-casing make names that differ only in case or surrounding spaces
            // share one cache entry; a null name throws here.
            sound = sound.Trim().ToLower();
            if (!sounds.ContainsKey(sound))
            {
                var file = Path.Combine("Sounds", sound);
                // The relative path is resolved against the current directory; a missing file
                // isn't cached, so each later call checks again.
                if (!File.Exists(file))
                {
                    return false;
                }
                sounds.Add(sound, new SoundPlayer(file));
            }
            sounds[sound].Play();
            return true;
        }

        public static bool Play(Sfx sfx)
        {
            return Play(getFile(sfx));
        }

        private static string getFile(Sfx sfx)
        {
            switch (sfx)
            {
                case Sfx.Beep04:
                    return "beep-04.wav";
                case Sfx.Beep05:
                    return "beep-05.wav";
                case Sfx.Beep07:
                    return "beep-07.wav";
                case Sfx.Button03:
                    return "button-3.wav";
                case Sfx.Button10:
                    return "button-10.wav";
                case Sfx.Button11:
                    return "button-11.wav";
                case Sfx.Button15:
                    return "button-15.wav";
                case Sfx.Button16:
                    return "button-16.wav";
                case Sfx.MagicChime01:
                    return "magic-chime-01.wav";
                default:
                    // A value not listed throws instead of naming a file.
                    throw new ArgumentOutOfRangeException("sfx");
            }
        }

        private static readonly Dictionary<string, SoundPlayer> sounds = new Dictionary<string, SoundPlayer>();

    }
}
