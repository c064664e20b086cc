/*
 * Loads display strings for a language through FileManager and returns them by TextList index,
 * loading MainManager's language on the first lookup if nothing was loaded.
 */
using System.Collections.Generic;

public class TextManager : MonoSingleton<TextManager>
{
    private List<string> _textList;

    public void ReadTextData(string language)
    {
        _textList = MonoSingleton<FileManager>.Instance.ReadText(language);
    }

    public void ReadTextData(Consts.LANGUAGE languageCode)
    {
        _textList = MonoSingleton<FileManager>.Instance.ReadText(languageCode);
    }

    public string GetText(TextList textList)
    {
        if(_textList == null)
        {
            ReadTextData(MonoSingleton<MainManager>.Instance.language);
        }

        // The enum value is used as a list index, so TextList order must match the loaded list's
        // order.
        return _textList[(int)textList];
    }
}
