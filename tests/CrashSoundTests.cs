/*
 * Checks that the player car's crash clip plays louder in a head-on hit than in a side graze. A
 * car moving forward into a car placed 4 units ahead gives volume 0.9, and the same crash while
 * moving sideways gives 0.62.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrashSoundTests
{
    [Fact]
    public void HeadOnCrashPlaysLoudAndGrazeSofter()
    {
        var car = Play.Race().GetCarObject();
        var crash = car.GetComponents<AudioSource>().Single(s => s.clip?.name == "crashClip");
        var at = car.transform.position;
        Play.Type($"set {car.name} Rigidbody velocity 0,0,10", $"move AI_Car_1 {at.x} 0 {at.z + 4}", $"collide {car.name} AI_Car_1");
        Assert.True(crash.isPlaying);
        Assert.Equal(0.9f, crash.volume, 3);
        Play.Type($"set {car.name} Rigidbody velocity 10,0,0", $"collide {car.name} AI_Car_1");
        Assert.Equal(0.62f, crash.volume, 3);
    }
}
