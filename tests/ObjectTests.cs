/*
 * Checks moving objects, enemies, bullets, traps and effects by stepping simulated time and
 * watching positions, scales and states. Range samples a value once per fixed step and returns the
 * lowest and highest seen. Bullets and helpers are made on new bare objects, and their collisions
 * are delivered by SendMessage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ObjectTests : GameTest
{
    /// <summary>
    /// Each sample is rounded to two places before it is kept, so a platform that reaches 8.999
    /// counts as 9.
    /// </summary>
    static (float min, float max) Range(System.Func<float> value, float seconds)
    {
        var seen = new List<float>();
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            Host.Step(Time.fixedDeltaTime);
            seen.Add((float)System.Math.Round(value(), 2));
        }
        return (seen.Min(), seen.Max());
    }

    [Fact]
    public void PlatformsAndPathEnemiesGoAlongTheirPointsAndBack()
    {
        Play();
        Transform platform = One<ObjectMoveModel>().transform;
        EnemyModel bee = Object.FindObjectsOfType<EnemyModel>().First(e => !e.GetComponent<EnemySpider>());
        EnemySpider spider = One<EnemySpider>();
        // The platform travels x 5 to 9 within 1.2 s, and the bee patrols x 14 to 18, flipping its
        // x scale to face each way. The spider's thread end moves y 2 to 6 under a fixed top at
        // (22, 6).
        Assert.Equal((5, 9), Range(() => platform.position.x, 1.2f));
        var scales = new HashSet<float>();
        Assert.Equal((14, 18), Range(() => { scales.Add(bee.transform.localScale.x); return bee.transform.position.x; }, 8));
        Assert.Equal(new HashSet<float> { 1, -1 }, scales);
        Assert.Equal((2, 6), Range(() => spider.line.GetPosition(1).y, 8));
        Assert.Equal(new Vector3(22, 6), spider.line.GetPosition(0));
    }

    [Fact]
    public void BossIdlesThenJumpsTowardThePlayerAndFishBobs()
    {
        // After 1.4 s in the boss map the boss is still idle. 0.2 s more starts a jump, and after
        // timeJump it moves left while facing left.
        Play(0, 8, 1.4f);
        EnemyBoss boss = One<EnemyBoss>();
        Assert.Equal(EnemyJump.State.normal, boss.state);
        Host.Run(0.2f);
        Assert.Equal(EnemyJump.State.move, boss.state);
        Host.Run(boss.timeJump);
        Assert.True(boss.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(-1, boss.transform.localScale.x);
        Transform fish = One<EnemyFish>().transform;
        Assert.Equal((3, 3.5f), Range(() => fish.position.y, 2.1f));
    }

    [Fact]
    public void BulletsFlyTheirDistanceAndEndOnWhatTheyHit()
    {
        Play();
        BulletPlayer bullet = new GameObject("bullet").AddComponent<BulletPlayer>();
        // A fired bullet heads roughly upward, with rotation z between 60 and 120, and is
        // destroyed within 1.55 s.
        bullet.Move();
        Host.Run(0.15f);
        Assert.InRange(bullet.transform.rotation.eulerAngles.z, 60, 120);
        Host.Run(1.4f);
        Assert.False(bullet);

        bullet = new GameObject("bullet").AddComponent<BulletPlayer>();
        GameObject block = Tagged("blockRed");
        // Moving objects and the player do not stop a player bullet. A red block ends it, hides
        // the block and leaves a ParBullet particle.
        bullet.gameObject.SendMessage("OnTriggerEnter2D", One<MoveObject>().GetComponent<Collider2D>());
        bullet.gameObject.SendMessage("OnTriggerEnter2D", Player.GetComponent<Collider2D>());
        Assert.True(bullet);
        bullet.gameObject.SendMessage("OnTriggerEnter2D", block.GetComponent<Collider2D>());
        Assert.False(bullet);
        Assert.False(block.activeSelf);
        Assert.True(PrefabManager.Ins.parBullet.name == "ParBullet" && Object.FindObjectsOfType<ParticleSystem>().Any(p => p.name == "ParBullet(Clone)"));

        BulletBoss shot = new GameObject("shot").AddComponent<BulletBoss>();
        // The boss bullet passes moving objects but ends on the player.
        shot.gameObject.SendMessage("OnTriggerEnter2D", One<MoveObject>().GetComponent<Collider2D>());
        Assert.True(shot);
        shot.gameObject.SendMessage("OnTriggerEnter2D", Player.GetComponent<Collider2D>());
        Assert.False(shot);
    }

    [Fact]
    public void TrampolinePushLaunchesThePlayer()
    {
        Play();
        One<Trampoline>().gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Player));
        // The push is delayed: velocity y is still 0 at 0.2 s and has become 2 by 0.4 s.
        Host.Run(0.2f);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.y);
        Host.Run(0.2f);
        Assert.Equal(2, Player.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void TutorialBoardShowsWhileThePlayerIsNear()
    {
        Play();
        Turtoral sign = One<Turtoral>();
        Scenes.Touch(Player, sign.gameObject);
        Assert.False(sign.board.activeSelf);
        // The board appears after a delay of no more than 0.6 s and hides at once on exit.
        Host.Run(0.6f);
        Assert.True(sign.board.activeSelf);
        Scenes.Touch(Player, sign.gameObject, "OnTriggerExit2D");
        Assert.False(sign.board.activeSelf);
    }

    [Fact]
    public void FireTrapHurtsOnlyWhileEmitting()
    {
        Play();
        TrapFire fire = One<TrapFire>();
        var seen = new HashSet<bool>();
        // Across 150 steps the box must be seen both on and off.
        for (int i = 0; i < 150; i++)
        {
            bool was = fire.parFire.isEmitting;
            Host.Step(Time.fixedDeltaTime);
            // The box follows in the Update after the burst starts.
            if (was == fire.parFire.isEmitting)
                Assert.Equal(was, fire.box.activeSelf);
            seen.Add(fire.box.activeSelf);
        }
        Assert.Equal(2, seen.Count);
    }

    [Fact]
    public void SupportGrowsFollowsAndBurstsIntoAFirework()
    {
        Play();
        Support support = new GameObject("support").AddComponent<Support>();
        support.SetTarget();
        Host.Run(1.1f);
        // It grows to 0.8 on y in 1.1 s, then rises above y 3, and 0.5 s later it is gone, leaving
        // an emitting firework.
        Assert.Equal(0.8f, support.transform.localScale.y, 3);
        Host.Run(1.5f);
        Assert.True(support.transform.position.y > 3);
        Host.Run(0.5f);
        Assert.False(support);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "ParFireWork(Clone)" && p.isEmitting);

        // One taken again from its pool grows again before it follows.
        GameObject prefab = new GameObject("support");
        prefab.transform.SetParent(PrefabManager.Ins.tiledObj.transform.parent);
        prefab.AddComponent<Support>();
        support = prefab.Spawn(null, Vector3.zero).GetComponent<Support>();
        support.SetTarget();
        Host.Run(3.2f);
        // After 3.2 s the support is back in its pool, so the next Spawn returns the same object.
        // Once retargeted it is growing again, with scale between 0.3 and 0.7, and has not moved
        // from zero.
        Assert.Same(support.gameObject, prefab.Spawn(null, Vector3.zero));
        support.SetTarget();
        Host.Run(0.5f);
        Assert.InRange(support.transform.localScale.y, 0.3f, 0.7f);
        Assert.Equal(Vector3.zero, support.transform.position);
    }

    [Fact]
    public void EffectsSpinPulseShowFpsAndJump()
    {
        Play();
        Transform coin = One<RotateObj>().transform, star = One<ScaleEffect>().transform;
        // The star pulses between 0.8 and 1.25, the coin has turned, and the single on-screen
        // label shows frame time and fps.
        Assert.Equal((0.8f, 1.25f), Range(() => star.localScale.x, 2.1f));
        Assert.NotEqual(0, coin.rotation.eulerAngles.z);
        Assert.Matches(new Regex(@"^\d+\.\d ms \(\d+ fps\)$"), Host.labels.Single());

        Animator animator = new GameObject("elvevan").AddComponent<Animator>();
        animator.gameObject.AddComponent<elvevan>();
        Host.Step(0.02f);
        // Pressing Q between steps fires the jump trigger exactly once.
        Host.PressKey(KeyCode.Q);
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(new[] { "jump" }, animator.triggers);

        bool covered = false;
        // Hide runs its callback between 0.9 and 1.1 s after being called.
        Transition.Ins.Hide(() => covered = true);
        Host.Run(0.9f);
        Assert.False(covered);
        Host.Run(0.2f);
        Assert.True(covered);
    }
}
