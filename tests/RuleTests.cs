/*
 * Checks small rules in isolation: the ElneDor singleton, HEEnum members, the HTTP header, the
 * angle helpers, the die tip, best-score tracking and which foods start locked. Probe and Dish
 * give the generic bases a concrete type to test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Probe : ElneDor<Probe> { }

public class Dish : HEEnum
{
    /// <summary>
    /// Soup and Noodles take consecutive values, and Dessert is given 1000.
    /// </summary>
    public static readonly Dish Soup = new Dish("Soup"), Noodles = new Dish("Noodles"), Dessert = new Dish("Dessert", 1000);

    Dish(string name) : base(name) { }
    Dish(string name, int value) : base(name, value) { }
}

public class RuleTests
{
    [Fact]
    public void SingletonIsFoundMadeOnceAndMadeAgainOnceDestroyed()
    {
        Host.Reset(0);
        AdManager placed = new GameObject("Ads").AddComponent<AdManager>();
        // An instance already placed in the scene is returned rather than a new one.
        Assert.Same(placed, AdManager.Instance);
        Probe probe = Probe.Instance;
        Assert.Equal("(singleton) Probe", probe.name);
        Assert.Same(probe, Probe.Instance);
        // Once the destroyed object is gone after a frame, Instance builds a fresh one.
        Object.Destroy(probe.gameObject);
        Host.Frame();
        Assert.True(Probe.Instance != null && Probe.Instance != probe);
    }

    [Fact]
    public void EnumMembersKeepTheirNamesOrderAndValues()
    {
        Assert.Equal("Noodles", Dish.Noodles.ToString());
        Assert.True(Dish.Soup < Dish.Noodles && Dish.Noodles < Dish.Dessert);
        Assert.Equal((int)Dish.Soup + 1, (int)Dish.Noodles);
        Assert.Same(Dish.Noodles, (HEEnum)(int)Dish.Noodles);
        Assert.Same(Dish.Dessert, (HEEnum)1000);
        Assert.Equal(Dish.Dessert.GetHashCode(), ((HEEnum)1000).GetHashCode());
        Assert.Equal("5000", ((HEEnum)5000).ToString());
        // Noodles + 1 has no member and prints as its number, 2, so Noodles is 1.
        Assert.Equal("2", ((HEEnum)((int)Dish.Noodles + 1)).ToString());
        HEEnum none = null;
        Assert.True(none == null && Dish.Soup != null && !(Dish.Soup == null));
        List<string> names = new List<string>();
        HEEnum.ForEach(e => names.Add(e.ToString()));
        Assert.Contains("Dessert", names);
    }

    [Fact]
    public void HeaderSendsTheSessionStampOnlyWithAToken()
    {
        HEHTTPHeader header = new HEHTTPHeader();
        // St set before any UniqueToken is sent as 0, and uk is left out. pf is lowercased.
        header.St = 7;
        header.PlatformFinder = "GooglePlay";
        Assert.Equal(0, header.HeaderData()["st"]);
        Assert.False(header.HeaderData().ContainsKey("uk"));
        Assert.Equal("googleplay", header.HeaderData()["pf"]);
        header.UniqueToken = "token";
        // Set again after the token, St is now sent as given.
        header.St = 7;
        header.AddOthersInfo("level", 3);
        Dictionary<string, object> data = header.HeaderData();
        Assert.Equal(7, data["st"]);
        Assert.Equal("token", data["uk"]);
        Assert.Equal(3, ((Dictionary<string, object>)data["others"])["level"]);
    }

    [Theory]
    [InlineData(190f, -170f, 190f, 190f)]
    [InlineData(-180f, 180f, 180f, 180f)]
    [InlineData(-30f, -30f, 330f, 330f)]
    [InlineData(720f, 0f, 0f, 360f)]
    public void AnglesAreBroughtIntoRange(float angle, float revised, float positive, float nearThreeHundredFifty)
    {
        Assert.Equal(revised, CommonFuncs.ReviseAngle(angle), 3);
        Assert.Equal(positive, CommonFuncs.ReviseAngle0To360(angle), 3);
        Assert.Equal(nearThreeHundredFifty, CommonFuncs.ReviseAngleByTargetAngle(angle, 350f), 3);
    }

    [Fact]
    public void DieTipFollowsTheScoreBand()
    {
        Assert.Equal("kDieTip3", new DieDialogData().GetDieTip(20));
    }

    [Fact]
    public void BestScoreIsKeptAndMarkedOnlyWhenBeaten()
    {
        Host.Reset(0);
        GameDataManager data = ElneDor<GameDataManager>.Instance;
        data.Score = 5;
        data.haveBestScore = false;
        // A lower score leaves BestScore at 5 and the flag off. A score of 6 beats it, sets the
        // flag and becomes the best.
        data.Score = 3;
        Assert.Equal(5, data.BestScore);
        Assert.False(data.haveBestScore);
        data.Score = 6;
        Assert.True(data.haveBestScore);
        Assert.Equal(6, data.BestScore);
    }

    [Fact]
    public void OnlyHigherLevelFoodsStartLocked()
    {
        Game.Start();
        FoodData foods = Game.Data.foodData;
        // Only 004 is locked at the start, and its unlock key in PlayerPrefs empties the list. It
        // is level 2, and an unknown key gives null.
        Assert.Equal(new[] { "004" }, System.Array.ConvertAll(foods.GetLockFoods(), f => f.key));
        PlayerPrefs.SetInt("FoodUnlocked_004", 1);
        Assert.Empty(foods.GetLockFoods());
        Assert.Equal(2, foods.GetFoodInfo("004").level);
        Assert.Null(foods.GetFoodInfo("404"));
    }
}
