/*
 * Builds UI widgets directly rather than from prefabs, then checks how each behaves once running.
 * Build makes a GameObject inactive and adds the components, and the test fills serialized fields
 * through Set. Only then is the object activated, so each component's wake-up code sees the fields
 * as a prefab would set them. Tests then change properties, advance time with wait and read the
 * result from show output or the components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests
{
    /// <summary>An object as its prefab would hold it: fields set before it wakes, the rest placeholders.</summary>
    static GameObject Build(string name, Action<GameObject> setup, params Type[] types)
    {
        var go = new GameObject(name);
        // Kept inactive so no component wakes before setup has filled its fields.
        go.SetActive(false);
        foreach (Type t in types)
        {
            go.AddComponent(t);
        }
        setup?.Invoke(go);
        // Activation wakes the components with their fields already set.
        go.SetActive(true);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        // Serialized fields are found by name through EngineHost; an unknown name makes First
        // throw and fails the test.
        EngineHost.SerializedFields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
    }

    [Fact]
    public void ButtonNameAndSwitchButtonFollowTheLanguage()
    {
        using var game = new GameSession();
        GameObject go = Build("btnStart", g =>
        {
            Set(g.GetComponent<ButtonName>(), "NameCN", "开始");
            Set(g.GetComponent<ButtonName>(), "NameEN", "Start");
            Set(g.GetComponent<ButtonName>(), "FontSizeEn", 30);
        }, typeof(Image), typeof(ButtonName), typeof(SwitchButton));
        game.Run("wait 0.1");
        // The widget has woken during the wait, and switching it on then shows the on label.
        go.GetComponent<SwitchButton>().isButtonOn = true;
        Assert.Contains("txtName \"开始\"", game.Run("show btnStart"));
        Assert.Contains("txtButton \"开\"", game.Run("show btnStart"));

        // After switching to English the test calls UpdateLang and UpdateContent, which relabel
        // both parts and apply the English font size of 30.
        game.Run("call ConfigSaveFile.IsChinese false");
        go.GetComponent<ButtonName>().UpdateLang();
        go.GetComponent<SwitchButton>().UpdateContent();
        string english = game.Run("show btnStart");
        Assert.Contains("txtName \"Start\"", english);
        Assert.Contains("txtButton \"ON\"", english);
        Assert.Equal(30, go.transform.Find("txtName").GetComponent<Text>().fontSize);
    }

    [Fact]
    public void InputLimitStripsBannedWordsAndTrimsToItsLength()
    {
        using var game = new GameSession();
        Build("inputName", g =>
        {
            Set(g.GetComponent<InputLimit>(), "filterStr", new[] { "bad" });
            Set(g.GetComponent<InputLimit>(), "MaxLength", 4);
        }, typeof(InputField), typeof(InputLimit));
        // Removing bad from abadcdefg leaves acdefg, trimmed to four characters: acde.
        Assert.Contains("[input \"acde\"]", game.Run("wait 0.1", "type inputName \"abadcdefg\"", "show inputName"));
        // Three Chinese characters are cut to two under the same limit of 4, so each counts for
        // more than one.
        Assert.Contains("[input \"中文\"]", game.Run("type inputName \"中文字\"", "show inputName"));
    }

    [Fact]
    public void SpecialTextAndDoubleTextCopyTheirText()
    {
        using var game = new GameSession();
        var special = Build("special", null, typeof(SpecialText)).GetComponent<SpecialText>();
        special.text = "Cost <color=#ff9454>5K</color>";
        special.fontSize = 30;
        string shown = game.Run("show special");
        // The parent copy has its color tag set to #000000 while the son keeps the text unchanged.
        Assert.Contains("txtParent \"Cost <color=#000000>5K</color>\"", shown);
        Assert.Contains("txtSon \"Cost <color=#ff9454>5K</color>\"", shown);

        var text = Build("double", g =>
        {
            var shade = new GameObject("shade");
            shade.transform.SetParent(g.transform);
            shade.AddComponent<Text>();
        }, typeof(DoubleText)).GetComponent<DoubleText>();
        text.color = new Color(0, 0, 0);
        text.text = "Hi";
        text.fontSize = 40;
        // The child Text copies the text and font size, and the DoubleText's own color stays white
        // though black was assigned.
        Text shade = text.transform.GetChild(0).GetComponent<Text>();
        Assert.Equal(("Hi", 40), (shade.text, shade.fontSize));
        Assert.Equal(Color.white, text.color);
    }

    [Fact]
    public void TextAmountRollsToTheAmountAndRandomNumberSettlesOnItsNumber()
    {
        using var game = new GameSession();
        GameObject go = Build("amount", null, typeof(Text), typeof(TextAmount));
        go.GetComponent<TextAmount>().Change(2500000);
        // Rolling to 2.5M is halfway after one second and complete by two and a half.
        Assert.Contains("amount \"1.25M\"", game.Run("wait 1", "show amount"));
        Assert.Contains("amount \"2.5M\"", game.Run("wait 1.5", "show amount"));

        GameObject number = Build("number", null, typeof(Text), typeof(RandomNumber));
        number.GetComponent<RandomNumber>().text = 7;
        // RandomNumber stops on its number, 7, after 1.2 seconds.
        game.Run("wait 1.2");
        Assert.Equal("7", number.GetComponent<Text>().text);
    }

    [Fact]
    public void ButtonsGreyOutWhenTheyCannotBeClicked()
    {
        using var game = new GameSession();
        GameObject gray = Build("gray", null, typeof(Image), typeof(Button), typeof(GrayButton));
        // GrayButton swaps between the Custom/Gray and default sprite materials, and
        // AutoGrayButton between its gray and normal materials. ShadowButton lays a cloned
        // ImgProty image with its own sprite over itself while disabled and removes it when
        // enabled.
        gray.GetComponent<GrayButton>().interactable = false;
        Assert.Equal("Custom/Gray", gray.GetComponent<Image>().material.name);
        gray.GetComponent<GrayButton>().interactable = true;
        Assert.Equal("Sprites/Default", gray.GetComponent<Image>().material.name);

        GameObject auto = Build("auto", null, typeof(Image), typeof(AutoGrayButton));
        auto.GetComponent<AutoGrayButton>().interactable = false;
        Assert.Equal("GrayMaterial", auto.GetComponent<Image>().material.name);
        auto.GetComponent<AutoGrayButton>().interactable = true;
        Assert.Equal("NormalMaterial", auto.GetComponent<Image>().material.name);

        GameObject shadow = Build("shadow", g => g.GetComponent<Image>().sprite = new Sprite("Card", 80, 40), typeof(Image), typeof(Button), typeof(ShadowButton));
        shadow.GetComponent<ShadowButton>().interactable = false;
        Assert.Contains("ImgProty(Clone) [image Card]", game.Run("show shadow"));
        shadow.GetComponent<ShadowButton>().interactable = true;
        Assert.DoesNotContain("(Clone)", game.Run("show shadow"));
    }

    [Fact]
    public void SlideablesDragWithinTheirParentAndSizeToTheirCells()
    {
        using var game = new GameSession();
        // The content is 1500 wide in a 1000 wide frame, so x can move between 0 and -500.
        var frame = new GameObject("frame");
        ((RectTransform)frame.transform).sizeDelta = new Vector2(1000, 500);
        GameObject content = Build("content", g =>
        {
            g.transform.SetParent(frame.transform);
            ((RectTransform)g.transform).sizeDelta = new Vector2(1500, 500);
            Set(g.GetComponent<Slideable>(), "axis", Slideable.Axis.Vertical);
        }, typeof(Slideable));
        var rect = (RectTransform)content.transform;
        game.Run("wait 0.1", "drag content -300 50");
        // Only x moves, and the y part of the drag is ignored.
        Assert.Equal((-300f, 0f), (rect.anchoredPosition.x, rect.anchoredPosition.y));
        game.Run("drag content -400 0");
        // -300 - 400 = -700 stops at -500.
        Assert.Equal(-500f, rect.anchoredPosition.x);
        game.Run("drag content 900 0");
        // -500 + 900 = 400 stops at 0.
        Assert.Equal(0f, rect.anchoredPosition.x);

        GameObject grid = Build("grid", g =>
        {
            g.transform.SetParent(frame.transform);
            ((RectTransform)g.transform).sizeDelta = new Vector2(200, 200);
            g.GetComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
            g.GetComponent<GridLayoutGroup>().padding.top = 5;
        }, typeof(GridLayoutGroup), typeof(SlideablePanel));
        game.Run("wait 0.1");
        // With three items the grid grows to 330 high, and with one it is back at 200.
        grid.GetComponent<SlideablePanel>().UpdateHorizontalSize(3);
        Assert.Equal(new Vector2(200, 330).ToString(), ((RectTransform)grid.transform).sizeDelta.ToString());
        grid.GetComponent<SlideablePanel>().UpdateHorizontalSize(1);
        Assert.Equal(200f, ((RectTransform)grid.transform).sizeDelta.y);
    }
}
