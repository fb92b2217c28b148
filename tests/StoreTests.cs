/*
 * Checks the Store panels and the buy and equip commands against the gold and ownership keys in
 * PlayerPrefs. Ownership keys are p_, r_ or s_ plus the item index. Each item object shows child 3
 * while it can be bought and child 4 while it is owned but not equipped. An equipped pistol or
 * rifle shows neither, while the shotgun keeps child 4 and swaps its sprite. The pistol, rifle and
 * shotgun keys hold the equipped choice.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
    static Store Shop() { return Host.Find<Store>(); }

    [Fact]
    public void ShopShowsOneCategoryAndTheCoinsPanelOpensAndCloses()
    {
        Host.Start();
        Store store = Shop();
        Do("MainMenu.TopPanel MainMenuPlay", "MainMenu.TopPanel shop", "Store.Shop shotgunPanel");
        Assert.Equal(new[] { false, false, true, false },
            new[] { store.PistolsPanel.activeSelf, store.RiflesPanel.activeSelf, store.ShotGunPanel.activeSelf, store.OtherPanel.activeSelf });
        Do("Store.Shop back");
        Assert.False(Menu().MapPanel.activeSelf || Menu().shopPanel.activeSelf || Menu().SettingPanel.activeSelf);

        // With no gold, buying pistol 1 opens the not-enough-coins panel; InappBuy then shows its
        // child 1, and close hides both.
        Do("Store.PistolBuy _1", "Store.Shop InappBuy");
        Assert.True(store.NotEnoughCoinsPanel.activeSelf && On(store.NotEnoughCoinsPanel, 1));
        Do("Store.Shop close");
        Assert.False(store.NotEnoughCoinsPanel.activeSelf || On(store.NotEnoughCoinsPanel, 1));

        PlayerPrefs.SetInt("gold", 70);
        Do("MainMenu.GoldUpdate");
        Assert.Equal("70", Menu().GoldText.text);
    }

    [Fact]
    public void BuyingSavesOwnershipAndTakesTheGold()
    {
        PlayerPrefs.SetInt("gold", 1050);
        Host.Start();
        Store store = Shop();
        Do("Store.PistolBuy _3", "Store.RifleBuy _2", "Store.ShotGunBuy _0");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("p_3"), PlayerPrefs.GetInt("r_2"), PlayerPrefs.GetInt("s_0") });
        foreach (GameObject item in new[] { store.PistolsObjs[3], store.RiflesObjs[2], store.ShotGunObjs[0] })
        {
            Assert.False(On(item, 3));
            Assert.True(On(item, 4));
        }
        // 1050 gold covers exactly pistol 3, rifle 2 and shotgun 0, leaving 0, so buying rifle 0
        // afterwards fails.
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.False(store.NotEnoughCoinsPanel.activeSelf);

        Do("Store.RifleBuy _0");
        Assert.True(store.NotEnoughCoinsPanel.activeSelf);
    }

    [Fact]
    public void BuyingNeedsTheWholePrice()
    {
        PlayerPrefs.SetInt("gold", 99);
        Host.Start();
        Store store = Shop();
        Do("Store.PistolBuy _2");
        // Pistol 2 costs 100: at 99 gold nothing changes except that the panel opens.
        Assert.Equal(0, PlayerPrefs.GetInt("p_2"));
        Assert.True(On(store.PistolsObjs[2], 3));
        Assert.Equal(99, PlayerPrefs.GetInt("gold"));
        Assert.True(store.NotEnoughCoinsPanel.activeSelf);

        PlayerPrefs.SetInt("gold", 100);
        Do("Store.PistolBuy _2");
        Assert.Equal(1, PlayerPrefs.GetInt("p_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void EquippingSavesTheChoiceAndHidesOnlyItsButton()
    {
        PlayerPrefs.SetInt("p_1", 1);
        PlayerPrefs.SetInt("p_2", 1);
        PlayerPrefs.SetInt("r_1", 1);
        Host.Start();
        Store store = Shop();
        Do("Store.PistolEquip _2");
        // The equipped choice is saved as pistol 2 for _2, rifle 2 for _1 and shotgun 1 for _0.
        Assert.Equal(2, PlayerPrefs.GetInt("pistol"));
        // Pistol 0 shows child 4 with no p_0 key, so it counts as owned from the start; pistol 3
        // is not owned.
        Assert.Equal(new[] { true, true, false, false },
            new[] { On(store.PistolsObjs[0], 4), On(store.PistolsObjs[1], 4), On(store.PistolsObjs[2], 4), On(store.PistolsObjs[3], 4) });
        Do("Store.RiflesEquip _1");
        Assert.Equal(2, PlayerPrefs.GetInt("rifle"));
        Assert.Equal(new[] { true, false, false }, new[] { On(store.RiflesObjs[0], 4), On(store.RiflesObjs[1], 4), On(store.RiflesObjs[2], 4) });

        Do("Store.ShotGunEquip _0");
        Assert.Equal(1, PlayerPrefs.GetInt("shotgun"));
        Assert.Same(store.Equiped, Sprite(store.ShotGunObjs[0], 4));
        // Equipping the shotgun again unequips it: the key goes back to 0 and the sprite back to
        // Equip.
        Do("Store.ShotGunEquip _0");
        Assert.Equal(0, PlayerPrefs.GetInt("shotgun"));
        Assert.Same(store.Equip, Sprite(store.ShotGunObjs[0], 4));
    }

    [Fact]
    public void TheShopIsRestoredFromTheSave()
    {
        Host.Start();
        Store store = Shop();
        // A fresh save ends up with rifle at 1 after start, and rifle 0 shows neither button,
        // being owned and equipped.
        Assert.Equal(1, PlayerPrefs.GetInt("rifle"));
        Assert.False(On(store.RiflesObjs[0], 3) || On(store.RiflesObjs[0], 4));

        PlayerPrefs.SetInt("p_2", 1);
        PlayerPrefs.SetInt("r_1", 1);
        PlayerPrefs.SetInt("s_0", 1);
        PlayerPrefs.SetInt("pistol", 2);
        PlayerPrefs.SetInt("rifle", 2);
        PlayerPrefs.SetInt("shotgun", 1);
        Host.Start();
        store = Shop();
        Assert.True(On(store.PistolsObjs[0], 4));
        Assert.True(On(store.PistolsObjs[1], 3));
        Assert.False(On(store.PistolsObjs[2], 3) || On(store.PistolsObjs[2], 4));
        Assert.True(On(store.RiflesObjs[0], 4));
        Assert.False(On(store.RiflesObjs[1], 3) || On(store.RiflesObjs[1], 4));
        Assert.True(On(store.RiflesObjs[2], 3));
        Assert.Same(store.Equiped, Sprite(store.ShotGunObjs[0], 4));
    }
}
