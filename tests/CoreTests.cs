/*
 * Checks the self-contained core: gap filling in RecordCar, the language lookup in TextData,
 * FileManager's JSON saving and loading, the manager singleton's lifetime, and SBTextAlign's
 * three-label scroller. Each fact builds its own objects or goes through FileManager.Instance. It
 * advances time only through Engine.Frame and Run from the GameTest base. The FileManager facts
 * read and write files under the data path, so their results depend on what is saved there.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Consts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The first commit's own logic that stands without the missing classes: recording, the text
/// table, saving and loading, the singletons and the scrolling text.
/// </summary>
public class CoreTests : GameTest
{
    [Fact]
    public void RecordCarFillsGapsOverwritesAndCopiesTheFirstSample()
    {
        RecordCar record = new RecordCar();
        // On an empty record, writing at frame 2 copies the first sample into slots 0 and 1 as
        // well, giving three equal entries.
        record.SetData(new Vector3(0, 0, 0), Vector3.zero, 2);
        Assert.Equal(3, record.listPosition.Count);
        Assert.All(record.listPosition, p => Assert.Equal(Vector3.zero, p));

        // From slot 2 at (0,0,0) to slot 5 at (3,0,6) is a gap of three, so slot 3 gets one third,
        // (1,0,2), and slot 4 gets two thirds, (2,0,4). The yaw goes from 0 to 30 in the same way,
        // so slot 4 holds 20.
        record.SetData(new Vector3(3, 0, 6), new Vector3(0, 30, 0), 5);
        Assert.Equal(new Vector3(1, 0, 2), record.listPosition[3]);
        Assert.Equal(new Vector3(2, 0, 4), record.listPosition[4]);
        Assert.Equal(new Vector3(0, 20, 0), record.listEulerAngles[4]);

        // Frame 1 already exists, so it is overwritten in place and the count stays at 6.
        record.SetData(new Vector3(9, 9, 9), Vector3.one, 1);
        Assert.Equal(6, record.listPosition.Count);
        Assert.Equal(new Vector3(9, 9, 9), record.listPosition[1]);
        Assert.Equal(Vector3.one, record.listEulerAngles[1]);
    }

    [Fact]
    public void TextDataServesEnglishForEveryKnownCodeAndNothingElse()
    {
        TextData data = new TextData();
        // With one entry in en, the empty results below for unknown input are told apart from the
        // English list.
        data.en.Add("hello");
        // Assert.Same checks that every known code returns the en list instance itself, not a
        // copy.
        foreach (string code in new[] { "ko", "en", "ja", "zh_CN", "zh_TW", "de", "it", "es", "fr", "in", "pt", "vi", "tr", "th", "ru", "hi" })
            Assert.Same(data.en, data.GetLanguage(code));
        foreach (LANGUAGE language in System.Enum.GetValues(typeof(LANGUAGE)))
            Assert.Same(data.en, data.GetLanguage(language));
        // An unknown code and an enum value outside LANGUAGE both give an empty list rather than
        // English.
        Assert.Empty(data.GetLanguage("xx"));
        Assert.Empty(data.GetLanguage((LANGUAGE)99));
    }

    [Fact]
    public void FileManagerSavesAndReadsBackUserHardwareAndUuid()
    {
        FileManager files = FileManager.Instance;
        bool isFirst = false;
        // On a data path with no saved user, the first read flags isFirst and starts the user with
        // 100 gold.
        UserInfo fresh = files.ReadUserInfo(ref isFirst);
        Assert.True(isFirst);
        Assert.Equal(100, fresh.gold);

        fresh.gold = 250;
        // The write is made twice because each write raises saveCount by one, so the read-back
        // shows 2.
        files.WriteUserInfo(fresh);
        files.WriteUserInfo(fresh);
        UserInfo read = files.ReadUserInfo(ref isFirst);
        Assert.False(isFirst);
        Assert.Equal(250, read.gold);
        Assert.Equal(2, read.saveCount);
        Assert.Equal(fresh.carList, read.carList);

        // The hardware settings round-trip one field at a time; each ReadHardInfo call reads the
        // file again.
        HardWareInfo hardware = files.ReadHardInfo();
        hardware.sound_bgm = false;
        hardware.controlType = 1;
        files.WriteHardInfo(hardware);
        Assert.False(files.ReadHardInfo().sound_bgm);
        Assert.Equal(1, files.ReadHardInfo().controlType);

        files.WriteUUID("0123");
        Assert.Equal("0123", files.ReadUUID());
    }

    [Fact]
    public void RecordsAreScaledByTenAndWrittenToTheFirstFreeSlot()
    {
        FileManager files = FileManager.Instance;
        for (int run = 0; run < 2; run++)
        {
            RecordCar record = new RecordCar();
            // The two-argument SetData appends a single sample, so length is 1 after the write.
            record.SetData(new Vector3(12.34f, 0, -1.27f), new Vector3(0, 90.05f, 0));
            // The first run lands in slot 7_0 and the second in 7_1, because each write takes the
            // first free slot for stage 7.
            files.WriteRecordCar(record, 7);
            Assert.Equal(1, record.length);
        }
        RecordCar first = JsonUtility.FromJson<RecordCar>(files.ReadFile("/Json/recordData/7_0.json"));
        // Values are multiplied by ten and cut toward zero: 12.34 gives 123, and -1.27 gives -12,
        // not -13.
        Assert.Equal(new Vector3(123, 0, -12), first.listPosition[0]);
        // A yaw of 90.05 times ten is 900.5, which is stored as 900.
        Assert.Equal(new Vector3(0, 900, 0), first.listEulerAngles[0]);
        Assert.NotEmpty(files.ReadFile("/Json/recordData/7_1.json"));
        // ReadFile returns an empty string for a slot that was never written.
        Assert.Empty(files.ReadFile("/Json/recordData/7_2.json"));
    }

    [Fact]
    public void SingletonLivesUnderManagersAndIsMadeAnewOnceDestroyed()
    {
        // Instance is cached. The first access creates a GameObject named after the type and puts
        // it under "_Managers".
        FileManager first = FileManager.Instance;
        Assert.Same(first, FileManager.Instance);
        Assert.Equal("FileManager", first.name);
        Assert.Equal("_Managers", first.transform.parent.name);

        // Unity destroys objects at the end of the frame, so one frame must pass before Instance
        // notices the old manager is gone.
        first.Destroy();
        Engine.Frame();
        FileManager second = FileManager.Instance;
        Assert.NotSame(first, second);
        // Unity's overloaded == reports a destroyed object as null even while the C# reference
        // remains.
        Assert.True(first == null);
        // Only the new manager is left under _Managers, so recreating it adds no duplicate.
        Assert.Single(GameObject.Find("_Managers").GetComponentsInChildren<FileManager>());
    }

    [Fact]
    public void ScrollingTextRecyclesItsThreeLabels()
    {
        GameObject panel = new GameObject("Panel");
        panel.AddComponent<RectTransform>();
        // The panel stays inactive so that SBTextAlign's Awake and OnEnable run only after its
        // private fields are set below.
        panel.SetActive(false);
        RectTransform viewPort = new GameObject("ViewPort").AddComponent<RectTransform>();
        viewPort.sizeDelta = new Vector2(400, 10);
        RectTransform[] labels = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject label = new GameObject("Label" + i);
            labels[i] = label.AddComponent<RectTransform>();
            label.AddComponent<Text>();
            label.transform.SetParent(panel.transform);
        }
        SBTextAlign align = panel.AddComponent<SBTextAlign>();
        // The private fields are filled by reflection because SBTextAlign exposes no setters.
        Set(align, "_txtLabels", labels);
        Set(align, "_viewPort", viewPort);
        // Five texts share three labels, so scrolling has to reuse labels to show the later
        // entries.
        Set(align, "_texts", new[] { "a", "b", "c", "d", "e" });
        panel.SetActive(true);
        // A short run lets the component lay out before the first label is checked.
        Run(0.2f);
        Assert.Equal("a", labels[0].GetComponent<Text>().text);

        // The three labels are read in array order, so the string shows both which texts are
        // visible and their order.
        string Shown() => labels[0].GetComponent<Text>().text + labels[1].GetComponent<Text>().text + labels[2].GetComponent<Text>().text;
        // An upward drag of 60 scrolls to the end of the list, so the last three texts show.
        align.OnDrag(new PointerEventData(null) { delta = new Vector2(0, 60) });
        Run(1f);
        Assert.Equal("cde", Shown());
        // The opposite drag returns to the start, and the first three texts show again.
        align.OnDrag(new PointerEventData(null) { delta = new Vector2(0, -60) });
        Run(1f);
        Assert.Equal("abc", Shown());
    }

    static void Set(object target, string field, object value)
    {
        // GetField returns null for a wrong name, so a misspelt field fails here with a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
