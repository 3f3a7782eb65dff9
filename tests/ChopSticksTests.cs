/*
 * Drives whole rounds of the game through the Game helpers and the Host input and time calls. It
 * then checks the shared GameContext state, the data manager, the UI director, and private fields
 * read by reflection. ChopSticksTests cover grabbing, missing and a touch on the UI. SwingTests
 * cover the swing target, aim counting, the arm swap at zero degrees and slow motion. FoodTests
 * cover which food prefabs load and a food's rise, float and sink cycle. Every test begins with
 * Game.Start, which sets an English locale and restarts the scene with seed 1.
 */
using UnityEngine;
using Xunit;

public class ChopSticksTests
{
    [Fact]
    public void GrabScoresCarriesTheFoodAwayAndSpawnsAnother()
    {
        Game.Start();
        // Grab waits up to ten seconds for a food in line and presses Fire1. It returns only once
        // the sticks are idle again, so the score is already counted by the next line.
        GameObject food = Game.Grab();
        Assert.Equal(1, Game.Data.Score);
        // This is compared with == rather than Assert.Null, so UnityEngine's object equality
        // decides, and that equality counts a destroyed object as null while the reference still
        // exists.
        Assert.True(food == null);
        Host.Frame();
        // One frame later the field holds six foods again, so the grabbed one has been replaced.
        Assert.Equal(6, Object.FindObjectsOfType(typeof(FoodController)).Length);
        Assert.True(GameContext.InGame);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TapWithNothingInLineEndsTheRoundOnTheGameOverScreen()
    {
        Game.Start();
        // Miss waits until no food is in line, presses Fire1, runs one second and asserts that the
        // round is over.
        Game.Miss();
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);
        Assert.Equal(UIDirector.UIType.GameOverUI, Game.UI.curUIType);
        Assert.False(Game.Shown(UIDirector.UIType.InGameUI));
        // The results screen shows 0 because nothing was grabbed.
        Assert.Equal("0", Game.Find("Score").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATouchOnTheUIDoesNotGrab()
    {
        Game.Start();
        // The same touch is given twice. Flagged true, it leaves the sticks idle; flagged false,
        // it starts the pick-back, so the flag alone decides.
        Host.Touch(true);
        Host.Frame();
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);
        Host.Touch(false);
        Host.Frame();
        Assert.Equal(EChopStickStatus.IN_PICK_BACK, GameContext.ChopStickStatus);
    }
}

public class SwingTests
{
    /// <summary>
    /// Looked up afresh on each use, because every test restarts the scene and an older transform
    /// would belong to the previous scene.
    /// </summary>
    static Transform Sticks { get { return Game.Find("ChopSticks").transform; } }

    [Fact]
    public void NearFoodTheNextSwingIsAFifthAsLarge()
    {
        Game.Start();
        Assert.True(Host.RunUntil(() => GameContext.IsToGetFood, 10f));
        ChopSticksMoveController move = Sticks.GetComponent<ChopSticksMoveController>();
        // m_TargetAngle is private, so it is read by reflection. The wait below ends when it
        // changes, which means the next swing was chosen while food was in line.
        Vector3 target = Game.Field<Vector3>(move, "m_TargetAngle");
        Assert.True(Host.RunUntil(() => Game.Field<Vector3>(move, "m_TargetAngle") != target, 10f));
        // ReviseAngle brings the difference into -180..180 (in RuleTests, 190 gives -170), so
        // wrapping past 360 does not look like a large swing.
        float swing = CommonFuncs.ReviseAngle(Game.Field<Vector3>(move, "m_TargetAngle").z - Sticks.localEulerAngles.z);
        Assert.InRange(swing, -24f, 24f);
    }

    [Fact]
    public void AFoodCountsOneAimPerSwing()
    {
        Game.Start();
        Assert.True(Host.RunUntil(() => GameContext.IsToGetFood, 10f));
        FoodController food = GameContext.ToGetFoodTarget.GetComponent<FoodController>();
        // A further frame while still aimed at the same food must not count again, because aims
        // are counted per swing, not per frame.
        Host.Frame();
        Assert.True(GameContext.IsToGetFood);
        Assert.Equal(1, Game.Field<int>(food, "m_AimedTimes"));
    }

    [Fact]
    public void CrossingZeroSwapsTheArmAndKeepsTheHandsAnimation()
    {
        Game.Start();
        // Pausing keeps the sticks from moving, so the angles set by hand below stay in place for
        // the frame.
        ElneDor<GameManager>.Instance.Pause();
        Transform arm = Sticks.Find("Sticks/Arm");
        // The hand is put mid-animation at normalized time 0.4, so the swap can be checked to
        // carry that state over.
        arm.GetComponentInChildren<Animator>().Play("HandBite", 0, 0.4f);
        Sticks.localEulerAngles = new Vector3(0f, 0f, -20f);
        Host.Frame();
        Assert.Equal(EArmPosition.Top, GameContext.ArmPosition);
        // The new hand is the arm's last child, a clone of the top-arm prefab, playing the same
        // state at the same time. Assert.Single shows the old hand is gone.
        Animator hand = arm.GetChild(arm.childCount - 1).GetComponent<Animator>();
        Assert.Equal("ArmTop(Clone)", hand.name);
        Assert.True(hand.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.HandBite"));
        Assert.Equal(0.4f, hand.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Assert.Single(arm.GetComponentsInChildren<Animator>());
        // Turning back to 20 degrees swaps to the bottom arm.
        Sticks.localEulerAngles = new Vector3(0f, 0f, 20f);
        Host.Frame();
        Assert.Equal(EArmPosition.Bottom, GameContext.ArmPosition);
    }

    [Fact]
    public void SlowMotionZoomsUntilTheLungeStarts()
    {
        Game.Start();
        Host.Run(0.5f);
        // Finds the first seed whose first System.Random draw from 0 to 99 is 5 or less. The test
        // expects Random.InitState with that seed to make RandSlowMotion start slow motion.
        int seed = 0;
        while (new System.Random(seed).Next(0, 100) > 5) seed++;
        Random.InitState(seed);
        ElneDor<SceneManager>.Instance.RandSlowMotion();
        Assert.Equal(0.2f, Time.timeScale);
        Transform effect = Game.Find("ImgSlowEffect").transform;
        // The slow effect is placed on FocusPoint.
        Assert.Equal(Game.Find("FocusPoint").transform.position, effect.position);
        Host.Run(1f);
        // After one second the camera has zoomed below 4.9, the pot has grown past 1.1, and every
        // food is disabled for the zoom.
        Assert.True(Camera.main.orthographicSize < 4.9f);
        Assert.True(Game.Find("Pot").transform.localScale.x > 1.1f);
        Assert.All(Object.FindObjectsOfType(typeof(FoodController)), f => Assert.False(((FoodController)f).enabled));
        // Fire1 starts the lunge. Once the sticks leave IN_PICK_BACK, time runs at full speed
        // again, the effect is hidden and every food is enabled again.
        Host.Press("Fire1");
        Host.Frame();
        Assert.Equal(EChopStickStatus.IN_PICK_BACK, GameContext.ChopStickStatus);
        Assert.True(Host.RunUntil(() => GameContext.ChopStickStatus != EChopStickStatus.IN_PICK_BACK, 3f));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(effect.gameObject.activeSelf);
        Assert.All(Object.FindObjectsOfType(typeof(FoodController)), f => Assert.True(((FoodController)f).enabled));
    }
}

public class FoodTests
{
    static string[] Loaded()
    {
        // m_GenerateFoods is private, so it is read by reflection and reduced to prefab names.
        return Game.Field<System.Collections.Generic.List<GameObject>>(ElneDor<FoodGenerator>.Instance, "m_GenerateFoods").ConvertAll(p => p.name).ToArray();
    }

    [Fact]
    public void LoaderTakesTheSelectionTheDefaultsOrFallsBackToThem()
    {
        Game.Start();
        Host.Run(0.1f);
        Assert.Equal(new[] { "001", "002", "003" }, Loaded());
        // At least one spawned food is not 001, so the field mixes the default foods.
        Assert.Contains(Object.FindObjectsOfType(typeof(FoodInfo)), f => ((FoodInfo)f).key != "001");
        // With this selection entry, the loader takes only 004.
        Game.Data.foodData.selectFoods.Add("0004.17");
        ElneDor<FoodsLoader>.Instance.Load();
        Host.Run(0.1f);
        Assert.Equal(new[] { "004" }, Loaded());
        // An unknown key makes the loader fall back to the three defaults.
        Game.Data.foodData.selectFoods[0] = "999";
        ElneDor<FoodsLoader>.Instance.Load();
        Host.Run(0.1f);
        Assert.Equal(new[] { "001", "002", "003" }, Loaded());
    }

    [Fact]
    public void AFoodRisesFloatsSinksAndRestsInTurn()
    {
        Game.Start();
        FoodController food = ((GameObject)Object.Instantiate(Resources.Load("Food/0/001"), Vector3.zero, Quaternion.identity)).GetComponent<FoodController>();
        Host.Frame();
        Assert.False(food.IsFloatIdleUp());
        // A new food starts at half scale and not floating up. After rising it is at full scale,
        // then it sinks and rises again within the waits given.
        Assert.Equal(0.5f, food.transform.localScale.x);
        Assert.True(Host.RunUntil(food.IsFloatIdleUp, 3f));
        Host.Frame();
        Assert.Equal(1f, food.transform.localScale.x);
        Assert.True(Host.RunUntil(() => !food.IsFloatIdleUp(), 6f));
        Assert.True(Host.RunUntil(food.IsFloatIdleUp, 4f));
    }
}
