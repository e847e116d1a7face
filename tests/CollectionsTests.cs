using UnityEngine;
using Xunit;

public class CollectionsTests : GameTest
{
    static LevelCollectionsHelper Row(int level) { return Find("Level " + level.ToString("D2")).GetComponent<LevelCollectionsHelper>(); }

    // One row per level, locked above the user's level, gathered items enabled; a click shows the model and its bonus
    [Fact]
    public void CollectionsScreen()
    {
        Start("CollectionButton", d => { d.userLevel = 2; d.userCollections.level1 = true; });
        Assert.Equal(15, Find("Grid").transform.childCount);
        Assert.Equal("Level 3", Row(3).title.text);
        Assert.Equal(new[] { false, true }, new[] { Row(2).locked.activeSelf, Row(3).locked.activeSelf });
        Assert.Equal(new[] { true, false }, new[] { Find("level1").GetComponent<UIButton>().isEnabled, Find("level2").GetComponent<UIButton>().isEnabled });
        Assert.Null(Find("CollectionDetailPanel"));
        Do("click level1");
        Transform model = Find("Model").transform.FindChild("level1(Clone)");
        Assert.True(model && model.GetComponent<Rigidbody>() == null);
        Assert.Equal("Base amount of War Tax : -2 sec", Text("Bonus"));
    }

    // The panel's clip follows the screen's width and height; the scroll bar is widened per level
    [Fact]
    public void PanelFollowsTheScreen()
    {
        Host.screenHeight = 1136;
        try { Start("CollectionButton"); }
        finally { Host.screenHeight = 960; }
        Assert.Equal(new Vector4(0, -88, 640, 976), Find("CollectionsPanel").GetComponent<UIPanel>().clipRange);
        Assert.Equal(15f, Find("Background").transform.localScale.x);
    }
}
