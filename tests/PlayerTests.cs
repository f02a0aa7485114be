using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void J02_WalkAndRun()
    {
        GlobalVars globalVars = Play.Level1();
        globalVars.playerHP = 70;
        globalVars.playerSpeed = 4;
        globalVars.playerReach = 2;
        var player = Object.FindObjectOfType<PlayerController>();
        player.startCoords = new Vector2(2, 3);
        EngineLoop.Run(1);
        Assert.Equal((70, 4f, 8f, 2f), (player.hp, player.moveSpeed, player.runSpeed, player.reach));
        Assert.Equal(new Vector2(2, 3), (Vector2)player.transform.position);

        Input.SetAxis("Horizontal", -1);
        EngineLoop.Run(1);
        float x = player.transform.position.x;
        EngineLoop.Run(50);
        Assert.Equal(x - 4, player.transform.position.x, 3);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(player.GetComponent<Animator>().GetBool("Running"));

        Input.Hold("LeftShift");
        x = player.transform.position.x;
        EngineLoop.Run(50);
        Assert.Equal(x - 8, player.transform.position.x, 3);

        Input.ReleaseAll();
        Input.SetAxis("Horizontal", 1);
        EngineLoop.Run(1);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Input.ReleaseAll();
        EngineLoop.Run(1);
        Assert.False(player.GetComponent<Animator>().GetBool("Running"));
    }
}
