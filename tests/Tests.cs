// Tests: one short test a job, then the rules the jobs rest on, each played on the example's level.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with Level.Build, which empties the shared static object list. Parallel runs
/// are turned off because that state is shared.
/// </summary>
public class Jobs
{
    [Fact]
    public void AnyKeyBreaksTheTitle()
    {
        Level.Build();
        // The piece is taken before the run so that it can still be read after Find stops finding
        // it.
        Rigidbody2D piece = GameObject.Find("Brick piece").GetComponent<Rigidbody2D>();
        Level.Run(0.5f, KeyCode.S);
        Assert.False(GameObject.Find("Brick").GetComponent<SpriteRenderer>().enabled);
        // The first piece, from the brick at x -1, must be simulated, moving left and partly
        // faded.
        Assert.True(piece.simulated && piece.velocity.x < 0 && piece.GetComponent<SpriteRenderer>().color.a < 1);
        Assert.Null(GameObject.Find("Title"));
        Level.Run(2);
        Assert.Null(GameObject.Find("Brick piece"));
    }

    [Fact]
    public void HeroesWalkStopAndRideTheBelt()
    {
        Level.Build();
        Rigidbody2D body = Level.Hero(0).GetComponent<Rigidbody2D>();
        Engine.Frame(0.02f, KeyCode.D, KeyCode.LeftArrow);
        Assert.Equal(new Vector2(5, 0), body.velocity);
        Assert.Equal(new Vector2(-5, 0), Level.Hero(1).GetComponent<Rigidbody2D>().velocity);
        Engine.Frame(0.02f);
        // With no key held, FreezePositionX is expected alongside the FreezeRotation that Build
        // sets.
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX, body.constraints);
        Level.Put(Level.Hero(0), -8, 1.5f);
        Engine.Frame(0.02f);
        // At y 1.5 the hero rests on the belt's top, and 2 is the velocity Build gives BeltInfo.
        Assert.Equal(2f, body.velocity.x);
    }

    [Fact]
    public void HeroJumpsOnlyFromTheGround()
    {
        Level.Build();
        Rigidbody2D body = Level.Hero(0).GetComponent<Rigidbody2D>();
        Engine.Frame(0.02f, KeyCode.W);
        Assert.Equal(12f, body.velocity.y);
        Level.Put(Level.Hero(0), 0, 4);
        body.velocity = new Vector2(0, 0);
        Engine.Frame(0.02f);
        // At y 4 the hero touches nothing, and the empty frame before this one makes W a fresh
        // press.
        Engine.Frame(0.02f, KeyCode.W);
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void RelayIsCarriedAndOpensTheDoor()
    {
        GameController game = Level.Build();
        GameObject hero = Level.Hero(0), relay = game.relays[0], door = GameObject.Find("Door");
        // Child 0 is the hand, because it was made before the dust.
        Transform hand = hero.transform.GetChild(0);
        Level.Put(hero, 4);
        Engine.Frame(0.02f, KeyCode.S);
        Assert.Same(relay, hand.GetComponent<RelayTarget>().picked);
        Engine.Frame(0.02f, KeyCode.A);
        Level.Run(1);
        // The hand is mirrored from local x 0.5 to -0.5. The relay's expected 3.5 is the hero's x
        // 4 plus that -0.5.
        Assert.Equal(-0.5f, hand.localPosition.x);
        Assert.Equal(3.5f, relay.transform.position.x, 2);
        Engine.Frame(0.02f, KeyCode.D);
        // A hero at 10.5 with its hand back at +0.5 puts the relay over the door plate at x 11.
        Level.Put(hero, 10.5f);
        Level.Run(1);
        Engine.Frame(0.02f, KeyCode.S);
        Engine.Frame(0.02f);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX, relay.GetComponent<Rigidbody2D>().constraints);
        Assert.True(door.GetComponent<Animator>().GetBool("Pressed"));
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void RelayOnTheBreakPlateBreaksTheBlocksInTurn()
    {
        GameController game = Level.Build();
        Destructable[] blocks = GameObject.Find("Blocks").transform.GetComponentsInChildren<Destructable>();
        Level.Put(game.relays[1], 23);
        string broken = "";
        // The string records the broken-block count after each 0.5 s. For example, "11233" means
        // one block is broken by 0.5 s, two by 1.5 s and all three by 2 s.
        for (int i = 0; i < 5; i++)
        {
            Level.Run(0.5f);
            broken += blocks.Count(b => !b.GetComponent<SpriteRenderer>().enabled);
        }
        Assert.Equal("11233", broken);
    }

    [Fact]
    public void CutCurrentDrainsTheEnergyAndRestarts()
    {
        GameController game = Level.Build();
        Level.Put(game.relays[0], 2.5f);
        Level.Put(game.relays[1], 5);
        Level.Put(Level.Hero(1), 7.5f);
        Engine.Frame(0.02f);
        // The four points are Hero W at 0, the relays at 2.5 and 5, and Hero Arrows at 7.5.
        Assert.Equal(4, game.current.positionCount);
        Level.Put(Level.Hero(1), 30);
        // Dead is expected between 4.9 s and 5.1 s after the cut, and Hero W should be gone 1.2 s
        // after that.
        Level.Run(4.9f);
        Assert.Equal(0, game.current.positionCount);
        Animator white = game.white.GetComponent<Animator>();
        Assert.False(white.GetBool("Dead"));
        Level.Run(0.2f);
        Assert.True(white.GetBool("Dead"));
        Level.Run(1.2f);
        Assert.Null(GameObject.Find("Hero W"));
    }

    [Fact]
    public void TrapRestartsTheLevel()
    {
        GameController game = Level.Build();
        // With level set to 3, the restart is expected to load Level3.
        game.level = 3;
        Level.Put(Level.Hero(0), -13);
        Level.Run(1.3f);
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BothHeroesInThePortalsLoadTheNextLevelUpToLevel7()
    {
        foreach (int level in new[] { 1, 7 })
        {
            // From level 1 the next scene should be Level2; from level 7 the game should return to
            // Level1.
            Level.Build().level = level;
            Level.Put(Level.Hero(0), 16);
            Level.Put(Level.Hero(1), 18);
            Level.Run(1.3f);
            Assert.Equal(level == 1 ? "Level2" : "Level1", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void CameraFollowsAndZoomsOut()
    {
        Level.Build();
        Level.Put(Level.Hero(1), 12);
        Level.Run(4);
        GameObject camera = GameObject.Find("Main Camera");
        // x 6 is midway between the heroes at 0 and 12, and precision 0 compares the values
        // rounded to whole units.
        Assert.Equal(6f, camera.transform.position.x, 0);
        Assert.InRange(camera.GetComponent<Camera>().orthographicSize, 11, 12);
    }

    [Fact]
    public void AnimatorGetsTheVelocityAndDustAHighFall()
    {
        Level.Build();
        GameObject hero = Level.Hero(0);
        Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
        Engine.Frame(0.02f, KeyCode.D, KeyCode.W);
        Assert.Equal(5f, hero.GetComponent<Animator>().GetFloat("velocityX"));
        Assert.Equal(12f, hero.GetComponent<Animator>().GetFloat("velocityY"));
        Animator dust = hero.transform.GetChild(1).GetComponent<Animator>();
        foreach (float fall in new[] { -15f, -25f })
        {
            body.velocity = new Vector2(0, fall);
            Engine.Frame(0.02f);
            body.velocity = new Vector2(0, 0);
            Engine.Frame(0.02f);
            // A fall at -15 must leave the dust's Ground off and a fall at -25 must turn it on.
            Assert.Equal(fall < -20, dust.GetBool("Ground"));
        }
    }
}

public class Rules
{
    [Fact]
    public void CurrentBacksOutOfADeadEndRelay()
    {
        GameController game = Level.Build();
        // Relay 0 at -2.5 sits on the far side of Hero W at 0, away from Hero Arrows at 5, so the
        // expected chain skips it.
        Level.Put(game.relays[0], -2.5f);
        Level.Put(game.relays[1], 2.5f);
        Level.Put(Level.Hero(1), 5);
        Engine.Frame(0.02f);
        GameObject[] chain = { Level.Hero(0), game.relays[1], Level.Hero(1) };
        Assert.Equal(chain, game.links);
        // Each line point must equal the position of its link, in chain order.
        Assert.Equal(chain.Select(o => o.transform.position), Enumerable.Range(0, 3).Select(game.current.GetPosition));
    }

    [Fact]
    public void ReconnectingRefillsTheEnergy()
    {
        GameController game = Level.Build();
        // Two rounds of 4 s cut off, each followed by a reconnect at x 2, add up to 8 s apart.
        // That is past the roughly 5 s the cut test needs before Dead.
        for (int i = 0; i < 2; i++)
        {
            Level.Put(Level.Hero(1), 30);
            Level.Run(4);
            Level.Put(Level.Hero(1), 2);
            Engine.Frame(0.02f);
        }
        Assert.False(game.white.GetComponent<Animator>().GetBool("Dead"));
    }

    [Fact]
    public void OneHeroInAPortalWaitsAndLeavingCountsDown()
    {
        GameController game = Level.Build();
        GameObject hero = Level.Hero(0);
        Level.Put(hero, 16);
        Level.Run(1.3f);
        // While waiting alone in a portal the hero is on layer 9. Stepping out must set it back to
        // 8 and the arrival count to 0.
        Assert.Equal(9, hero.layer);
        Assert.False(game.white.GetComponent<Animator>().GetBool("Dead"));
        Level.Put(hero, 0);
        Engine.Frame(0.02f);
        Assert.Equal(0, game.arrivedCnt);
        Assert.Equal(8, hero.layer);
    }

    [Fact]
    public void NoPickUpOutOfReachNorFromTheOtherHero()
    {
        Level.Build();
        RelayTarget hand = Level.Hero(0).transform.GetChild(0).GetComponent<RelayTarget>();
        Level.Put(Level.Hero(1), 4);
        // Hero Arrows stands next to the relay at x 5 with both down keys held, but Hero W's hand
        // at x 0 must stay empty.
        Engine.Frame(0.02f, KeyCode.S, KeyCode.DownArrow);
        Assert.Null(hand.picked);
        // This empty frame makes the next S a fresh press.
        Engine.Frame(0.02f);
        Level.Put(Level.Hero(0), 5);
        Engine.Frame(0.02f, KeyCode.S);
        Assert.Null(hand.picked);
    }

    [Fact]
    public void OnlyARelayPressesThePlates()
    {
        Level.Build();
        // The heroes stand on the door plate at x 11 and the break plate at x 23.
        Level.Put(Level.Hero(0), 11);
        Level.Put(Level.Hero(1), 23);
        Level.Run(1);
        Assert.False(GameObject.Find("Door").GetComponent<Animator>().GetBool("Pressed"));
        Assert.False(GameObject.Find("Blocks").GetComponent<Animator>().GetBool("Pressed"));
    }

    [Fact]
    public void NoMovesNorPickUpsOnceOver()
    {
        Level.Build();
        Level.Put(Level.Hero(0), -13);
        Level.Put(Level.Hero(1), 4);
        // Hero W reaches the trap in the same frame that Hero Arrows, beside the relay at x 5,
        // gets RightArrow and DownArrow.
        Engine.Frame(0.02f, KeyCode.RightArrow, KeyCode.DownArrow);
        Assert.Equal(0f, Level.Hero(1).GetComponent<Rigidbody2D>().velocity.x);
        Assert.Null(Level.Hero(1).transform.GetChild(0).GetComponent<RelayTarget>().picked);
    }
}
