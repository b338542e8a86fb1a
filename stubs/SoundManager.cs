// Stand-in for the sound package (SoundManager): keeps the music volume and prints it.
using System;
using System.Globalization;

public class SoundManager
{
    public static float volume { get; private set; }

    public static void SetVolume(float value)
    {
        volume = value;
        Console.WriteLine("music volume " + value.ToString(CultureInfo.InvariantCulture));
    }
}
