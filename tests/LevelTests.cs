/*
 * Boots Level_01 with no pads, walks each keyboard player onto a pad by holding their keys, and
 * checks the player's scale, collider, movement and the pad colours over time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    [Fact]
    public void SenderPadCarriesPlayerOneToItsReceiver()
    {
        // With no pads, D moves player one; holding it for one second reaches the sender pad.
        Boot("Level_01", 0, "wait 0.05", "hold D 1");
        PlayerController player = Find<PlayerController>("Player1");
        Teleport sender = Find<Teleport>("SenderPad"), receiver = Find<Teleport>("ReceiverPad");
        Assert.False(player.CanMove);
        Assert.Equal(Color.blue, sender.renderer.material.color);
        Assert.Contains("SwitchOn", Object.FindObjectsOfType<AudioSource>().Select(s => s.clip.name));

        // Between 1.5 and 4.5 seconds, the player is expected to move from half shrunk, with
        // collider off, to full size beside the receiver.
        Do("wait 1.5");
        Assert.InRange(player.transform.localScale.x, 0.1f, 0.9f);
        Assert.False(player.collider.enabled);

        Do("wait 3");
        Assert.True(player.CanMove);
        Assert.True(player.collider.enabled);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.InRange((player.transform.position - receiver.transform.position).magnitude, 0.5f, 0.8f);
        Assert.Equal(Color.green, sender.renderer.material.color);
        Assert.Equal(Color.blue, receiver.renderer.material.color);

        Do("hold A 0.3");
        Assert.InRange(player.transform.position.x, 1.9f, 2.2f);
        Assert.Equal(Color.green, receiver.renderer.material.color);
    }

    [Fact]
    public void EndLevelPadShrinksPlayerTwoAndReportsIt()
    {
        Boot("Level_01", 0, "wait 0.05", "hold I 1.4");
        Teleport end = Find<Teleport>("EndPad");
        Assert.Equal(new Color(1, 0.57f, 0, 1), end.renderer.material.color);
        Assert.False(end.DoneShrink);

        Do("wait 3");
        PlayerController player = Find<PlayerController>("Player2");
        Assert.True(end.DoneShrink);
        Assert.InRange(player.transform.localScale.x, 0, 0.2f);
        Assert.False(player.collider.enabled);
        Assert.False(player.CanMove);
    }
}
