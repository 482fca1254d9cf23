/*
 * Covers scene scripts outside the manager: fireballs, projectiles on the boss and the player,
 * vehicles and civilians, the rescue, parking goals, player-only triggers, timed fades and
 * per-frame updates. Program.Hit simulates a contact between two objects. Most checks read
 * animator states, audio play counts, health bars, and whether objects are still active or
 * destroyed.
 */
using Invector.vCharacterController;
using Invector.vCharacterController.AI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// Instantiate names the copy with a "(Clone)" suffix, which is how the new fireball is found.
    /// </summary>
    static GameObject Fireball()
    {
        RopeThrowingScript.instance.ShootFireball();
        return Find("Fireball(Clone)");
    }

    [Fact]
    public void FireballFliesToTheAimPointAndBurnsOut()
    {
        Gameplay(0);
        var fireball = Fireball();
        // The aim ray hits the enemy at z = 29.5. The fireball arrives there within 1 s and is
        // destroyed by 3.1 s; Unity's bool conversion reads false for a destroyed object.
        Assert.Equal(29.5f, RopeThrowingScript.instance.hit.point.z);
        Assert.Same(Get<Collider>("Enemy"), RopeThrowingScript.instance.hit.collider);
        Wait(1);
        Assert.Equal(29.5f, fireball.transform.position.z);
        Wait(2.1f);
        Assert.False(fireball);
    }

    [Fact]
    public void FireballHitsEachTag()
    {
        Gameplay(0);
        // Hitting a civilian removes the fireball, plays the hit sound and hides the civilian
        // about 2 s later.
        Program.Hit(Fireball(), Find("Civilian"));
        Host.Frame();
        Assert.Null(Find("Fireball(Clone)"));
        Assert.Equal(1, Get<AudioSource>("HitSound").played);
        Wait(1.9f);
        Assert.True(Shown("Civilian"));
        Wait(0.2f);
        Assert.False(Shown("Civilian"));

        Program.Hit(Fireball(), Find("FastCar"));
        Host.Frame();
        Assert.Equal(1, Get<AudioSource>("Explosion").played);
        Assert.False(Shown("FastCar"));

        // The enemy's health drops to 75 and it plays a heavy hit animation.
        Program.Hit(Fireball(), Find("Enemy"));
        Assert.Equal(75, Get<vControlAIShooter>("Enemy").currentHealth);
        Assert.Equal("Big_From_Front", Get<Animator>("Enemy").state);

        var human = Find("Human");
        // Killing a human costs 50 coins (400 → 350), untags it, stops its agent and removes its
        // npcIndividual component after the frame. The body itself is destroyed about 5 s later.
        Program.Hit(Fireball(), human);
        Assert.Equal(350, Coins);
        Assert.Equal("Death", Get<Animator>("Human").state);
        Assert.Equal(0, Get<vCharacterStandalone>("Human").currentHealth);
        Assert.True(Get<NavMeshAgent>("Human").isStopped);
        Assert.Equal("Untagged", human.tag);
        Host.Frame();
        Assert.Null(human.GetComponent<npcIndividual>());
        Wait(4.9f);
        Assert.True(human);
        Wait(0.2f);
        Assert.False(human);
    }

    [Fact]
    public void GirlsProjectileEmptiesTheBossBar()
    {
        Gameplay(0);
        var bar = Get<Image>("enemyhealth");
        // Each projectile hit takes 0.01 from the boss bar and spawns the hit effect at y = 6.
        Program.Hit(Find("Larki"), Find("Enemy"));
        Assert.Equal("hit", Get<Animator>("Enemy").state);
        Assert.Equal(0.99f, bar.fillAmount, 3);
        Assert.Equal(6, Find("HitEffect(Clone)").transform.position.y);

        // From 0.005, one more hit empties the bar and marks the enemy dead. The congratulation
        // and completed panels appear after about 5 s.
        bar.fillAmount = 0.005f;
        Program.Hit(Find("Larki"), Find("Enemy"));
        Host.Frame();
        Assert.True(EnemyHealthHandler.enemyDead);
        Wait(4.9f);
        Assert.False(Shown("CongratulationPanel"));
        Wait(0.2f);
        Assert.True(Shown("CongratulationPanel"));
        Assert.True(Shown("CompletedPanel"));
    }

    [Fact]
    public void ShotsOnThePlayerEmptyItsBarAndFailTheMission()
    {
        Gameplay(0);
        var bar = Get<Image>("phealth");
        // A Gola hit takes 5/60 of the player's bar, and the Gola is then hidden. A particle hit
        // takes 1/60 more and logs a message.
        Program.Hit(Find("Gola"), Find("Player"));
        Assert.Equal(1 - 5 / 60f, bar.fillAmount, 4);
        Assert.Equal(5, Find("HitEffect(Clone)").transform.position.y);
        Host.Frame();
        Assert.False(Shown("Gola"));

        Assert.Contains("the player is hitting by particles", Printed(() => Program.Hit(Find("Particles"), Find("Player"))));
        Assert.Equal(1 - 6 / 60f, bar.fillAmount, 4);

        // From 0.01, one particle hit fails the mission, with the failed panel and exactly one
        // interstitial within 4.1 s.
        bar.fillAmount = 0.01f;
        Program.Hit(Find("Particles"), Find("Player"));
        var output = Printed(() => Wait(4.1f));
        Assert.True(Shown("FailedPanel"));
        Assert.Single(output.Split("interstitial")[1..]);

        Gameplay(0);
        Wait(1);
        Assert.False(Shown("Gola"));
    }

    [Fact]
    public void OnlyAFastVehicleRunsOverACivilian()
    {
        Gameplay(0);
        var civilian = Find("Civilian");
        // The player's car does not hurt the civilian. FastCar kills it, playing its sound and
        // death animation, and the civilian is destroyed within 2.1 s.
        Program.Hit(Find("PlayerCar"), civilian);
        Assert.Equal(0, Get<AudioSource>("Civilian").played);

        Program.Hit(Find("FastCar"), civilian);
        Host.Frame();
        Assert.Equal(1, Get<AudioSource>("Civilian").played);
        Assert.Equal("Death", Get<Animator>("Civilian").state);
        Assert.Null(civilian.GetComponent<npcIndividual>());
        Assert.True(Get<NavMeshAgent>("Civilian").isStopped);
        Wait(2.1f);
        Assert.False(civilian);
    }

    [Fact]
    public void PickGirlRescuesTheGirl()
    {
        Gameplay(0);
        // After 1 s the girl has walked to about z = 1. After 8.1 s the player stands again, and
        // the van, man, girl and rescue trigger are gone.
        Get<PickGirl>("Rescue").PickGirlFunction();
        Assert.Equal("walk", Get<Animator>("Girl").state);
        Assert.Equal("injured", Get<Animator>("Player").state);
        Assert.True(Shown("RescuePanel"));
        Wait(1);
        Assert.Equal(1, Find("Girl").transform.position.z, 1);
        Wait(7.1f);
        Assert.Equal("stand", Get<Animator>("Player").state);
        Assert.False(Shown("Van") || Shown("Man") || Shown("Girl") || Shown("Rescue"));
    }

    [Fact]
    public void ParkingEachCarLeadsToTheNextUntilTheLast()
    {
        Gameplay(0);
        var parking = Get<ParkingLevel>("Parking");
        parking.ActivateAssigner(0);
        parking.ActivateCar(0);
        Assert.True(Shown("Assigner0") && Shown("ParkCar0") && Shown("Goal0"));

        // Only the assigned car counts. The player touching the goal leaves it in place, while
        // ParkCar0 completes it, activates the next assigner and turns off the old one's marker,
        // collider and renderer.
        Program.Hit(Find("Player"), Find("Goal0"));
        Assert.True(Shown("Goal0"));
        Program.Hit(Find("ParkCar0"), Find("Goal0"));
        Assert.False(Shown("Goal0"));
        Assert.True(Shown("Assigner1"));
        Assert.False(Get<MapMarker>("Assigner0").isActive);
        Assert.False(Get<Collider>("Assigner0").enabled);
        Assert.False(Get<MeshRenderer>("Assigner0").enabled);

        parking.ActivateCar(1);
        // Parking the last car pays the 5000 level reward, so 400 becomes 5400.
        Program.Hit(Find("ParkCar1"), Find("Goal1"));
        Assert.Equal(5400, Coins);
    }

    [Fact]
    public void TriggersReactToThePlayerOnly()
    {
        Gameplay(0);
        // A non-player object neither hides the hint nor sets the static activation flag.
        Program.Hit(Find("FastCar"), Find("Hint"));
        Program.Hit(Find("FastCar"), Find("Activator"));
        Assert.True(Shown("Hint"));
        Assert.False(ActivationScript.isActivated);

        Program.Hit(Find("Player"), Find("Hint"));
        Assert.Contains("Activated", Printed(() => Program.Hit(Find("Player"), Find("Activator"))));
        Assert.False(Shown("Hint"));
        Assert.True(ActivationScript.isActivated);
    }

    [Fact]
    public void ShownObjectsFadeAndHideOnTime()
    {
        Gameplay(0);
        Wait(2);
        // The objective text fades to about half alpha by 2 s and to zero by 4 s.
        Assert.Equal(0.5f, Get<Text>("Objective").alpha, 1);
        Wait(2);
        Assert.Equal(0, Get<Text>("Objective").alpha);

        // The coin reward hides after about 2 s and the power panel after about 3 s.
        MainManger.Instance.IncrementScore(50);
        CollectPowerManager.instance.powerCollected(0);
        Wait(1.9f);
        Assert.True(Shown("CoinsAwarded"));
        Wait(0.2f);
        Assert.False(Shown("CoinsAwarded"));
        Assert.True(Shown("CollectPowerPanel"));
        Wait(1);
        Assert.False(Shown("CollectPowerPanel"));
    }

    [Fact]
    public void SceneEventsAndPerFrameScripts()
    {
        Gameplay(0);
        Get<EnableWebCollider>("Web").EnableCollider();
        Assert.True(Get<BoxCollider>("WebRoot").enabled);
        Get<civilaian1>("Civilian").OnEndReachedFunction();
        Assert.Equal("Walk", Get<Animator>("Civilian").state);
        Get<LevelCompleteScript>("Finish").LevelCompleted();
        Assert.Equal(5400, Coins);

        // GroupChild has no parent by the time the scene has loaded.
        Assert.Null(Find("GroupChild").transform.parent);

        var laser = Get<LineRenderer>("Laser");
        Assert.Equal(0.2f, laser.startWidth);
        // Each frame, the laser's end point follows the enemy's z, and the particles turn 2
        // degrees about z.
        Find("Enemy").transform.position = new Vector3(0, 1, 40);
        float z = Find("Particles").transform.eulerAngles.z;
        Host.Frame();
        Assert.Equal(40, laser.positions[1].z);
        Assert.Equal(z + 2, Find("Particles").transform.eulerAngles.z);
    }
}
