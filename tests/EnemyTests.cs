/*
 * Checks enemy behaviour both in Level1 and in bare scenes: an imp's melee hits and their spacing,
 * its chase once the way to the player is clear, a turret firing projectiles, three patrol shapes
 * and two spawners. Each test builds on Scenes.StartGame or EngineLoop.Reset and moves time only
 * with EngineLoop.Run. The frame counts in the asserts are therefore part of what is tested.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EnemyMelee()
    {
        Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        var imp = Object.FindObjectOfType<Enemy>();
        imp.transform.position = player.transform.position;
        // With the imp placed on the player, one 10-point hit is expected within 2 frames, taking
        // hp from 100 to 90.
        EngineLoop.Run(2);
        Assert.Equal(90, player.hp);
        var crate = new GameObject("Crate", typeof(BoxCollider2D));
        crate.transform.position = imp.transform.position;
        EngineLoop.Run(1);
        crate.SetActive(false);
        // While the imp stays on the player, hp holds at 90 for the next 45 frames and must reach
        // 80 within 10 more, which brackets the gap between hits.
        EngineLoop.Run(44);
        Assert.Equal(90, player.hp);
        EngineLoop.Run(10);
        Assert.Equal(80, player.hp);

        // After Die, the imp object must be gone within 60 frames and must deal no damage in that
        // time.
        imp.Die();
        EngineLoop.Run(60);
        Assert.False(EngineLoop.Holds(imp.gameObject));
        Assert.Equal(80, player.hp);
    }

    [Fact]
    public void ImpChase()
    {
        Play.Level1();
        var imp = Object.FindObjectOfType<Enemy>();
        Transform player = Object.FindObjectOfType<PlayerController>().transform;
        // A 1 by 10 wall at x 4.5 beside the player at x 3; while it stands, interruptPatrol is
        // expected to stay false, and one frame after it is switched off, true.
        var wall = new GameObject("Wall", typeof(BoxCollider2D));
        wall.GetComponent<BoxCollider2D>().size = new Vector2(1, 10);
        wall.transform.position = new Vector3(4.5f, 0);
        player.position = new Vector3(3, 0);
        EngineLoop.Run(10);
        Assert.False(imp.interruptPatrol);

        wall.SetActive(false);
        EngineLoop.Run(1);
        Assert.True(imp.interruptPatrol);
        float distance = Vector3.Distance(imp.transform.position, player.position);
        EngineLoop.Run(10);
        // Ten frames are expected to close the gap by 10 × 2 × 0.02 = 0.4, checked to 3 decimals.
        Assert.Equal(distance - 10 * 2 * 0.02f, Vector3.Distance(imp.transform.position, player.position), 3);
    }

    [Fact]
    public void TurretAttack()
    {
        Play.Level1();
        var player = Object.FindObjectOfType<PlayerController>();
        // The tag and layer 8 are set on the prefab so that the asserts can count the live
        // projectiles by tag.
        var projectile = EngineLoop.Prefab("Fireball", typeof(FireProjectile), typeof(Rigidbody2D), typeof(BoxCollider2D));
        projectile.tag = "Projectile";
        projectile.layer = 8;
        projectile.GetComponent<FireProjectile>().hitEffect = EngineLoop.Prefab("Splash");
        var netch = new GameObject("Netch", typeof(Netch_Attack)) { layer = Scenes.EnemyLayer };
        netch.transform.position = new Vector3(-5, 0);
        var attack = netch.GetComponent<Netch_Attack>();
        attack.range = 10;
        attack.waveDamage = 7;
        attack.waveForce = 500;
        attack.turret = netch;
        attack.bullet = projectile;
        attack.firepoint = netch.transform;
        attack.layerMask = 1 << Scenes.PlayerLayer;

        EngineLoop.Run(1);
        // After one frame the netch at x -5 is expected to point its up vector along +x and to
        // have exactly one projectile out.
        Assert.Equal(1, netch.transform.up.x, 3);
        Assert.Single(GameObject.FindGameObjectsWithTag("Projectile"));
        EngineLoop.Run(30);
        // waveDamage 7 takes hp from 100 to 93 within 30 frames; no projectile is left 65 frames
        // later, and a second hit (86) lands within the next 35.
        Assert.Equal(93, player.hp);
        EngineLoop.Run(65);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Projectile"));
        EngineLoop.Run(35);
        Assert.Equal(86, player.hp);
    }

    [Fact]
    public void Patrols()
    {
        Scenes.StartGame();
        Vector2 a = new Vector2(0, 0), b = new Vector2(1, 0), c = new Vector2(1, 1), d = new Vector2(0, 1);
        var line = new GameObject("Line", typeof(Enemy), typeof(Patrol_Line)).GetComponent<Patrol_Line>();
        (line.pointA, line.pointB, line.speed) = (a, b, 5);
        var triangle = new GameObject("Triangle", typeof(Enemy), typeof(Patrol_Triangle)).GetComponent<Patrol_Triangle>();
        (triangle.pointA, triangle.pointB, triangle.pointC, triangle.speed) = (a, b, c, 5);
        var square = new GameObject("Square", typeof(Enemy), typeof(Patrol_Square)).GetComponent<Patrol_Square>();
        (square.pointA, square.pointB, square.pointC, square.pointD, square.speed) = (a, b, c, d, 5);
        var patrols = new MonoBehaviour[] { line, triangle, square };
        var visits = patrols.Select(_ => new List<Vector2>()).ToArray();
        for (int frame = 0; frame < 100; frame++)
        {
            EngineLoop.Run(1);
            for (int i = 0; i < patrols.Length; i++)
            {
                Vector2 at = patrols[i].transform.position;
                // Only exact corner positions count, and a corner is added only when it differs
                // from the last entry, so standing on a corner for several frames records it once.
                if (new[] { a, b, c, d }.Contains(at) && (visits[i].Count == 0 || visits[i].Last() != at)) visits[i].Add(at);
            }
        }
        // Only the first entries are compared, so 100 frames must cover one full lap of each
        // shape, the square's being the longest.
        Assert.Equal(new[] { b, a, b }, visits[0].Take(3));
        Assert.Equal(new[] { b, c, a, b }, visits[1].Take(4));
        Assert.Equal(new[] { b, c, d, a, b }, visits[2].Take(5));

        // Setting interruptPatrol on the Enemy is expected to hold the square still for the next
        // 10 frames.
        square.GetComponent<Enemy>().interruptPatrol = true;
        Vector2 stopped = square.transform.position;
        EngineLoop.Run(10);
        Assert.Equal(stopped, (Vector2)square.transform.position);
    }

    [Fact]
    public void Spawners()
    {
        EngineLoop.Reset();
        GameObject Prefab(string tag)
        {
            var prefab = EngineLoop.Prefab(tag);
            prefab.tag = tag;
            prefab.transform.position = new Vector3(10, 10);
            return prefab;
        }
        var spawn = new GameObject("Spawn", typeof(Spawn)).GetComponent<Spawn>();
        (spawn.Enemy, spawn.spawnAmount, spawn.spawnRange) = (Prefab("Spawned"), 3, new Vector2(2, 1));
        var generator = new GameObject("EnemyGenerator", typeof(EnemyGenerator)).GetComponent<EnemyGenerator>();
        (generator.Enemy, generator.spawnAmount, generator.spawnRange) = (Prefab("Generated"), 4, new Vector2(2, 1));
        // A single frame must make every copy: 3 from Spawn and 4 from EnemyGenerator.
        EngineLoop.Run(1);

        GameObject[] spawned = GameObject.FindGameObjectsWithTag("Spawned"), generated = GameObject.FindGameObjectsWithTag("Generated");
        Assert.Equal((3, 4), (spawned.Length, generated.Length));
        Assert.All(spawned, s => Assert.InRange(s.transform.position.x, 10, 12));
        Assert.All(generated, g => Assert.InRange(g.transform.position.x, 8, 12));
        Assert.All(spawned.Concat(generated), o => Assert.InRange(o.transform.position.y, 9, 11));
    }
}
