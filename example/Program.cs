// The host's part for one label, as loading a scene would do it.
// Arguments: RULE WIDTH MINWIDTH MAXWIDTH TEXT (a literal \n in TEXT stands for a line break).
using System;
using RalvoRo.UI;
using UnityEngine;
using UnityEngine.UI;

Text text = Program.MakeLabel(Enum.Parse<MutiLanguageHelper.RuleID>(args[0]), float.Parse(args[1]), float.Parse(args[2]), float.Parse(args[3]), args[4].Replace("\\n", "\n"));
text.gameObject.SetActive(true);
Console.WriteLine($"{text.rectTransform.sizeDelta.x} x {text.rectTransform.sizeDelta.y}, best fit {text.resizeTextForBestFit}, {text.horizontalOverflow}");

public partial class Program
{
    // Makes the label on an inactive GameObject, so that the helper wakes when it is set active.
    public static Text MakeLabel(MutiLanguageHelper.RuleID rule, float width, float minWidth, float maxWidth, string content)
    {
        GameObject label = new GameObject();
        label.SetActive(false);
        label.AddComponent<RectTransform>().sizeDelta = new Vector2(width, 30);
        Text text = label.AddComponent<Text>();
        text.text = content;
        MutiLanguageHelper helper = label.AddComponent<MutiLanguageHelper>();
        helper.MyRuleID = rule;
        helper.MinWidth = minWidth;
        helper.MaxWidth = maxWidth;
        return text;
    }
}
