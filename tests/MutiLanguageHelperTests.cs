/*
 * Uses xUnit to check that MutiLanguageHelper, built by Program.MakeLabel on an inactive
 * GameObject, sets the label's size, best fit and wrap mode when the object is set active, and
 * sizes the label again when Apply is called after its text changes. The expected heights come
 * from the stub's text layout.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RalvoRo.UI.MutiLanguageHelper;
using static UnityEngine.HorizontalWrapMode;

namespace RalvoRo.UI.Tests
{
    public class MutiLanguageHelperTests
    {
        // Labels as the example makes them: 30 high, MinWidth 100, MaxWidth 300, font size 14 (7 per character).
        [Theory]
        [InlineData(RuleID.Rule0, 100, 40, Wrap, 100, 30, false, Wrap)]
        [InlineData(RuleID.Rule7, 100, 40, Wrap, 100, 30, false, Wrap)]
        [InlineData(RuleID.Rule2, 100, 40, Wrap, 100, 42, false, Wrap)]
        [InlineData(RuleID.Rule5, 100, 0, Wrap, 100, 0, false, Overflow)]
        [InlineData(RuleID.Rule4, 500, 60, Wrap, 300, 28, false, Wrap)]
        [InlineData(RuleID.Rule3, 50, 5, Wrap, 100, 14, false, Overflow)]
        [InlineData(RuleID.Rule6, 50, 5, Wrap, 50, 14, false, Overflow)]
        [InlineData(RuleID.Rule1, 100, 40, Overflow, 100, 20, true, Wrap)]
        [InlineData(RuleID.Rule5, 50, 60, Wrap, 50, 14, false, Overflow)]
        public void AppliesRuleOnWake(RuleID rule, float width, int length, HorizontalWrapMode before, float expectedWidth, float expectedHeight, bool bestFit, HorizontalWrapMode after)
        {
            // MakeLabel leaves the GameObject inactive, so the wrap mode set on the next line is
            // already in place when the helper wakes.
            Text text = Program.MakeLabel(rule, width, 100, 300, new string('a', length));
            text.horizontalOverflow = before;
            text.gameObject.SetActive(true);
            Assert.Equal((expectedWidth, expectedHeight, bestFit, after), (text.rectTransform.sizeDelta.x, text.rectTransform.sizeDelta.y, text.resizeTextForBestFit, text.horizontalOverflow));
        }

        [Fact]
        public void ApplySizesLabelForNewText()
        {
            Text text = Program.MakeLabel(RuleID.Rule2, 100, 100, 300, "a");
            text.gameObject.SetActive(true);
            text.text = new string('a', 40);
            text.gameObject.GetComponent<MutiLanguageHelper>().Apply();
            // 42 is three lines of 14. At width 100 a line holds 14 characters of 7 (98 wide,
            // since a 15th would reach 105), so the 40 characters of the new text take lines of
            // 14, 14 and 12.
            Assert.Equal(42, text.rectTransform.sizeDelta.y);
        }
    }
}
