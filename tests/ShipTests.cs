/*
 * Drives the ship select screen and the fight through scene messages, simulated input and frame
 * stepping, then checks positions, tags, time scale and spawned bullets. Fired is a frame-by-frame
 * counter used by the firing test. A bullet counts on the first frame its object shows up among
 * the active ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// Each carousel slot moves this offset by 140, so slot 1 is -140 and slot 5 is -700.
    /// </summary>
    static float HolderX => ((RectTransform)Play.Find("ButtonsHolder").transform).anchoredPosition.x;

    [Fact]
    public void TheCarouselShowsLockedTypesMovesASlotAtATimeAndSelectTypeStartsTheFight()
    {
        Play.Load("GameScene");
        // The scene opens paused for ship selection, and SelectType later sets the scale back to
        // 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Get<Button>("ShipButton1").interactable);
        Assert.False(Play.Get<Button>("ShipButton2").interactable);
        Assert.Equal("Unknown", Play.Get<Image>("ShipButton2").sprite.name);
        Assert.Equal(0, Play.Get<Image>("ShipLight2").color.a);

        // From slot 0, NextPlayer moves one slot and lights both arrows.
        Play.Send("ScriptHolder", "NextPlayer");
        Assert.Equal(-140, HolderX);
        Assert.Equal(1, Play.Get<Image>("NextLight").color.a);
        Assert.Equal(1, Play.Get<Image>("PreviousLight").color.a);
        // After jumping to slot 5, NextPlayer stays at -700 and its arrow goes dark at the last
        // slot.
        Play.Send("ScriptHolder", "SelectPlayerButton", 5);
        Play.Send("ScriptHolder", "NextPlayer");
        Assert.Equal(-700, HolderX);
        Assert.Equal(0, Play.Get<Image>("NextLight").color.a);
        // In the same way, from slot 0 PreviousPlayer stays at 0 and its arrow goes dark.
        Play.Send("ScriptHolder", "SelectPlayerButton", 0);
        Play.Send("ScriptHolder", "PreviousPlayer");
        Assert.Equal(0, HolderX);
        Assert.Equal(0, Play.Get<Image>("PreviousLight").color.a);
        Assert.Equal(1, Play.Get<Image>("PlayerGlow").color.a);

        Play.Send("ScriptHolder", "SelectType", 0);
        Assert.True(Play.Find("PlayerType1").activeSelf);
        Assert.False(Play.Find("PlayerSelectPanel").activeSelf || Play.Find("ScrollImage").activeSelf);
        Assert.True(Play.Find("GamePanel").activeSelf);
        Assert.Equal("Ship1", Play.Get<Image>("ShipIcon").sprite.name);
        Assert.Equal("GameMusic", Play.Music);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheShipFollowsTheMouseInsideItsBoundaryAndBlinksUntargetableAfterAHit()
    {
        GameObject ship = Play.Fight();
        Assert.Equal(new Vector3(6, 0, 1), ship.transform.position);
        // With the mouse at the screen origin, within half a second the ship moves from its start
        // at (6, 0, 1) to the boundary corner (-6, 0, -8).
        Input.mousePosition = new Vector3(0, 0, 0);
        Play.Wait(0.5f);
        Assert.Equal(new Vector3(-6, 0, -8), ship.transform.position);

        GameObject model = Play.Field<GameObject>(ship.GetComponent<PlayerController>(), "pModel");
        // A hit retags the ship and blinks its model off. A fireball spawned on it during that
        // time still leaves the icon count at 2.
        ship.GetComponent<PlayerController>().TakeHealth(1);
        Assert.Equal("EnemyReset", ship.tag);
        Play.Wait(0.1f);
        Assert.False(model.activeSelf);
        Play.Spawn("Fireball", ship.transform.position.x, ship.transform.position.z);
        Play.Wait(1.8f);
        Assert.Equal(2, Play.Icons);
        // About two seconds after the hit, the Player tag and the model return.
        Play.Wait(0.2f);
        Assert.Equal("Player", ship.tag);
        Assert.True(model.activeSelf);
    }

    [Fact]
    public void EightAndNineSpeedTheGameUpThreeTimesAndEightThenZeroSetItBack()
    {
        GameObject ship = Play.Fight();
        // Pressing 8 with 9 raises the time scale to 3 and retags the ship, and 8 with 0 undoes
        // both.
        Input.Press(KeyCode.Alpha8, KeyCode.Alpha9);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(3, Time.timeScale);
        Assert.Equal("EnemyReset", ship.tag);
        Input.Press(KeyCode.Alpha8, KeyCode.Alpha0);
        Play.Wait(Engine.FrameTime);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Player", ship.tag);
    }

    // Counts the bullets of that name that come out in the time given.
    static int Fired(string name, float seconds)
    {
        // Objects already flying at the start are left out. Each frame compares the active set
        // with the one before, so an object that disappears and later reappears counts again.
        HashSet<GameObject> flying = new HashSet<GameObject>(Play.Active(name));
        int fired = 0;
        // Steps about seconds / FrameTime frames, rounded up when the division is not whole.
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            Engine.Frame();
            GameObject[] now = Play.Active(name);
            fired += now.Count(go => !flying.Contains(go));
            flying = new HashSet<GameObject>(now);
        }
        return fired;
    }

    [Fact]
    public void TheShipFiresBurstsFromItsGunPointButNotWhileRespawningAndTypesFourAndSixAddFlares()
    {
        GameObject ship = Play.Fight(1);
        // The ship fires 8 bullets in 2 seconds, and the newest one leaves at x = 6, the ship's
        // start, to three decimals.
        Assert.Equal(8, Fired("PlayerBullet(Clone)", 2));
        GameObject shot = Play.Active("PlayerBullet(Clone)").Last();
        Assert.Equal(6, shot.transform.position.x, 3);

        ship.GetComponent<PlayerController>().TakeHealth(1);
        // While the ship is respawning after a hit, no bullet appears for 1.9 seconds.
        Assert.Equal(0, Fired("PlayerBullet(Clone)", 1.9f));

        // The fights with types four and six each give four flares in four seconds.
        Play.Fight(3);
        Assert.Equal(4, Fired("MissileFlare_Type04(Clone)", 4));
        Play.Fight(5);
        Assert.Equal(4, Fired("MissileFlare_Type05(Clone)", 4));
    }
}
