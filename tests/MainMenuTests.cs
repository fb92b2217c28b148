/*
 * Starts the menu scene from various saves and drives MainMenu through its TopPanel commands,
 * level choice, settings and the Escape key. It checks which panels are visible, the button
 * sprites and interactability, and what gets saved. The level buttons sit under the first child of
 * MapPanel. Several checks rely on prefs written before Host.Start being read when the menu
 * starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// Returns the button for a level: the child at index under MapPanel's first child, so level n
    /// is at index n minus one.
    /// </summary>
    static Button LevelButton(MainMenu menu, int index)
    {
        return menu.MapPanel.transform.GetChild(0).GetChild(index).GetComponent<Button>();
    }

    [Fact]
    public void MenuOpensFromAFreshSave()
    {
        Host.Start();
        MainMenu menu = Menu();
        Assert.True(LevelButton(menu, 0).interactable);
        // A fresh save unlocks only the first level.
        Assert.False(LevelButton(menu, 1).interactable);
        Assert.Equal("0", menu.GoldText.text);
        // With auto-aim off in a fresh save the button shows AutomAim[1]; a saved 1 shows
        // AutomAim[0].
        Assert.Same(menu.AutomAim[1], menu.AutoAimButton.image.sprite);
        Assert.Equal(1f, menu.sensitivity.value);
        Assert.Same(menu.musicoN[0], menu.music[0].GetComponent<Image>().sprite);
        Assert.False(AudioListener.pause);
        Assert.True(menu.newGamPanel.activeSelf);
        Assert.False(menu.LevelPanel.activeSelf);
    }

    [Fact]
    public void MenuOpensFromSavedProgressAndOnTheMapAfterACompletedLevel()
    {
        PlayerPrefs.SetInt("levels", 2);
        PlayerPrefs.SetInt("gold", 30);
        PlayerPrefs.SetInt("autoaim", 1);
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetFloat("sensitvity", 2f);
        GamePlayDesign.isLevelComplete = true;
        Host.Start();
        MainMenu menu = Menu();
        // A saved levels value of 2 unlocks buttons 0 to 2, one more than the saved count.
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => LevelButton(menu, i).interactable));
        Assert.Equal("30", menu.GoldText.text);
        Assert.Same(menu.AutomAim[0], menu.AutoAimButton.image.sprite);
        Assert.Equal(2f, menu.sensitivity.value);
        Assert.Same(menu.musicoFF[1], menu.music[1].GetComponent<Image>().sprite);
        Assert.True(AudioListener.pause);
        Assert.False(menu.newGamPanel.activeSelf);
        // Setting isLevelComplete before start makes the menu open straight onto the level panel
        // and the map.
        Assert.True(menu.LevelPanel.activeSelf && menu.MapPanel.activeSelf);

        PlayerPrefs.SetInt("levels", 12);
        Host.Start();
        // A saved levels value of 12 still lets the menu start and show the gold.
        Assert.Equal("30", Menu().GoldText.text);
    }

    [Fact]
    public void TopPanelShowsOneOfThreeAndQuitQuits()
    {
        Host.Start();
        MainMenu menu = Menu();
        Do("MainMenu.TopPanel shop");
        Assert.Equal(new[] { false, true, false }, new[] { menu.MapPanel.activeSelf, menu.shopPanel.activeSelf, menu.SettingPanel.activeSelf });
        Do("MainMenu.TopPanel setting");
        Assert.Equal(new[] { false, false, true }, new[] { menu.MapPanel.activeSelf, menu.shopPanel.activeSelf, menu.SettingPanel.activeSelf });
        Do("MainMenu.TopPanel map");
        Assert.Equal(new[] { true, false, false }, new[] { menu.MapPanel.activeSelf, menu.shopPanel.activeSelf, menu.SettingPanel.activeSelf });
        Do("MainMenu.QuiteFunc");
        Assert.True(Engine.HasQuit);
    }

    [Theory]
    [InlineData("MainMenu.TopPanel back")]
    [InlineData("key Escape")]
    public void BackAndEscapeStepLevelMainQuitMainWithAClick(string back)
    {
        Host.Start();
        MainMenu menu = Menu();
        Do("MainMenu.TopPanel MainMenuPlay");
        Assert.True(menu.LevelPanel.activeSelf);
        Assert.False(menu.newGamPanel.activeSelf);
        Do(back);
        Assert.True(menu.newGamPanel.activeSelf);
        Assert.False(menu.LevelPanel.activeSelf);
        Do(back);
        Assert.True(menu.QuitPanel.activeSelf);
        Assert.False(menu.newGamPanel.activeSelf);
        Do(back);
        Assert.True(menu.newGamPanel.activeSelf);
        Assert.False(menu.QuitPanel.activeSelf);
        // The second child of the object named AudioSource is left playing by these presses.
        Assert.True(GameObject.Find("AudioSource").transform.GetChild(1).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ChoosingALevelHighlightsItAndPlayStartsItOnceTheMapShows()
    {
        Host.Start();
        MainMenu menu = Menu();
        Sprite plain = LevelButton(menu, 2).image.sprite;
        Do("MainMenu.levelSelection 3");
        Assert.Same(menu.levelSelect[2], LevelButton(menu, 2).image.sprite);
        // Choosing a level sets its button to the matching levelSelect sprite and restores the
        // previous button's sprite; CurrentLevel keeps the number chosen (5), not the button index
        // (4).
        Do("MainMenu.levelSelection 5", "MainMenu.TotalEnemies 7");
        Assert.Same(plain, LevelButton(menu, 2).image.sprite);
        Assert.Same(menu.levelSelect[4], LevelButton(menu, 4).image.sprite);
        Assert.Equal(5, MainMenu.CurrentLevel);
        Assert.Equal(7, MainMenu.CurrentEnemies);

        // The first play only shows the map and stays on scene 1; the second shows the loading
        // panel and loads scene 2 with GamePlayDesign, which is why StartLevel sends play twice.
        Do("MainMenu.TopPanel play");
        Assert.True(menu.MapPanel.activeSelf);
        Assert.Equal(1, Application.loadedLevel);
        Do("MainMenu.TopPanel play");
        Assert.True(menu.loadingPanel.activeSelf);
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(Host.Find<GamePlayDesign>());
    }

    [Fact]
    public void SettingsToggleMusicAndAutoAimAndSaveTheSensitivity()
    {
        Host.Start();
        MainMenu menu = Menu();
        Do("MainMenu.TopPanel music");
        Assert.Same(menu.musicoFF[0], menu.music[0].GetComponent<Image>().sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(AudioListener.pause);
        Do("MainMenu.TopPanel music");
        Assert.Same(menu.musicoN[0], menu.music[0].GetComponent<Image>().sprite);
        // The default of 5 would show if the key were missing, so this proves the second toggle
        // saved 0.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 5));
        Assert.False(AudioListener.pause);

        Do("MainMenu.TopPanel autoaim");
        Assert.Equal(1, PlayerPrefs.GetInt("autoaim"));
        Assert.Same(menu.AutomAim[0], menu.AutoAimButton.image.sprite);

        menu.sensitivity.value = 2.5f;
        Do("MainMenu.sensitvityValueChanged");
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("sensitvity"));
    }

    [Fact]
    public void StorePagesOpenInTheMenuAndTheGame()
    {
        Host.Start();
        string menu = Printed(() => Do("MainMenu.TopPanel rateus", "MainMenu.TopPanel icon1", "MainMenu.TopPanel icon2"));
        // Splitting on the prefix yields one more piece than there are occurrences, so Length - 1
        // counts the OpenURL lines printed.
        Assert.Equal(3, menu.Split("OpenURL https://").Length - 1);
        StartLevel(1);
        string game = Printed(() => Do(Enumerable.Range(0, 14).Select(i => "GamePlayDesign.CompanyAddsFunc " + i).ToArray()));
        // Of the 14 indices from 0 to 13, 12 print an OpenURL line.
        Assert.Equal(12, game.Split("OpenURL https://").Length - 1);
    }
}
