using System.Linq;
using UnityEngine;
using Xunit;

public class CrashSoundTests
{
    static AudioSource Crash(Vector3 normal)
    {
        Play.Scene(() => Scenes.Make("Car", null, typeof(AudioSource), typeof(SoundController), typeof(Car), typeof(CrashController))
            .GetComponent<SoundController>().crashClip = Scenes.Clip("crash"));
        var car = GameObject.Find("Car");
        car.SendMessage("OnCollisionEnter", new Collision
        {
            relativeVelocity = new Vector3(0, 0, 10),
            contacts = new[] { new ContactPoint { normal = normal } },
        });
        return car.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == "crash");
    }

    [Fact]
    public void HeadOnCrashPlaysLoudAndGrazeSofter()
    {
        var headOn = Crash(new Vector3(0, 0, -1));
        Assert.True(headOn.isPlaying);
        Assert.Equal(0.9f, headOn.volume, 3);
        Assert.Equal(0.62f, Crash(new Vector3(1, 0, 0)).volume, 3);
    }
}
