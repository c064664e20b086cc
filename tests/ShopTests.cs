/*
 * Exercises the shop, the garage and the menu item list through clicks and the Escape key,
 * checking both MainManager's data and the labels and buttons the UI builds from it. Several tests
 * change gold, cars or items directly in MainManager and then check that closing or rebuilding a
 * view shows the new values. Others write userInfo.json and call Init so the save is reloaded from
 * disk.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop, the garage and the item list of the menu, driven as the host drives them.
/// </summary>
public class ShopTests : GameTest
{
    static UIManager UI => UIManager.Instance;
    static MainManager Main => MainManager.Instance;

    /// <summary>
    /// Transform.Find also reaches inactive children, while Shown uses GameObject.Find, which only
    /// finds active objects. That makes Shown the check for visible versus hidden.
    /// </summary>
    static T Get<T>(string path) => UI.uiRootTransform.Find(path).GetComponent<T>();

    static bool Shown(string path) => GameObject.Find("UIRoot/" + path) != null;

    [Fact]
    public void ShopOpensOnTheGoldPageFromBothButtonsAndClosingRefreshesTheMenu()
    {
        Boot();
        Click("btnGold");
        Assert.True(UI.IsTopView("ShopPopup"));
        Assert.True(Shown("ShopPopup/imgPopup/pageGold"));
        Assert.False(Shown("ShopPopup/imgPopup/pageItem"));
        Assert.Equal("100", Get<Text>("ShopPopup/imgPopup/lblGold").text);
        // Gold added while the shop is open reaches the menu label when the shop closes: 100 plus
        // 50 gives 150, then 200 after Escape.
        Main.AddGold(50);
        Click("btnClose");
        Assert.True(UI.IsTopView("MainView"));
        Assert.Equal("150", Get<Text>("MainView/imgBg/btnGold/lblGold").text);

        Click("btnShop_r");
        Assert.Equal("150", Get<Text>("ShopPopup/imgPopup/lblGold").text);
        Main.AddGold(50);
        Key(KeyCode.Escape);
        Assert.True(UI.IsTopView("MainView"));
        Assert.Equal("200", Get<Text>("MainView/imgBg/btnGold/lblGold").text);
    }

    [Fact]
    public void GarageChoosesAnOwnedCarKeptOnTheNextRunAndNotOneNotOwned()
    {
        Boot();
        // Car 1 is marked owned in memory only. Car 2 is not owned, so choosing it leaves the
        // index at 1.
        Main.GetUserInfo().carList[1] = true;
        Click("btnGarage_r");
        Assert.True(UI.IsTopView("GaragePopup"));
        Click("btnCar1");
        Assert.Equal(1, Main.GetCarIndex());
        Click("btnCar2");
        Assert.Equal(1, Main.GetCarIndex());
        Click("btnClose");
        Assert.True(UI.IsTopView("MainView"));
        // Init reloads from disk, so the index surviving it shows the choice was saved.
        Main.Init();
        Assert.Equal(1, Main.GetCarIndex());
    }

    [Fact]
    public void GarageMarksTheSavedCarsAndMovesTheMarkToTheChosenOne()
    {
        Boot();
        // Cars 0 and 2 are owned, so only their buttons are interactable, and only car 2 carries
        // the in-use mark until car 0 is chosen.
        File.WriteAllText(Path.Combine(DataPath, "Json", "userInfo.json"), "{\"carIndex\":2,\"carList\":[true,false,true,false]}");
        Main.Init();
        Click("btnGarage_r");
        string car = "GaragePopup/imgPopup/btnCar";
        Assert.Equal(new[] { true, false, true, false }, new[] { 0, 1, 2, 3 }.Select(i => Get<Button>(car + i).interactable));
        Assert.Equal(new[] { false, false, true, false }, new[] { 0, 1, 2, 3 }.Select(i => Shown(car + i + "/imgUse")));
        Click("btnCar0");
        Assert.True(Shown(car + "0/imgUse"));
        Assert.False(Shown(car + "2/imgUse"));
        Assert.Contains("\"carIndex\":0", File.ReadAllText(Path.Combine(DataPath, "Json", "userInfo.json")));
    }

    [Fact]
    public void ItemListRebuildsOneCountedEntryPerItem()
    {
        Boot();
        Transform list = UI.uiRootTransform.Find("MainView/imgBg/ScrollList");
        // Calling Refresh_ItemList twice checks that it clears the old rows before rebuilding.
        // After item 5 is added, two rows remain, labelled x3 and x5.
        UI.GetView<MainView>().Refresh_ItemList();
        Main.GetUserInfo().itemList.Add(5);
        UI.GetView<MainView>().Refresh_ItemList();
        Assert.Equal(2, list.childCount);
        Assert.Equal("x3", list.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("x5", list.GetChild(1).GetComponent<Text>().text);
    }
}
