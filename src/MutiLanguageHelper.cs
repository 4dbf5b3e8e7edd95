/*
 * Resizes the RectTransform of a UI Text on the same GameObject according to the selected rule,
 * once in Awake and again whenever Apply is called. Apply picks the steps for the rule. ApplyRule
 * sets the wrap mode, measures the text with the cached generator, sets the height for a capped
 * number of lines, and turns on best fit when the text has more lines than allowed. LimitWidth
 * then clamps the width and remeasures the height. Both steps use the Text found through MyText,
 * and LimitWidth relies on the height and settings ApplyRule leaves behind, so ApplyRule must run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RalvoRo.UI
{
    public class MutiLanguageHelper : MonoBehaviour
    {
        /// <summary>
        /// Rule0 leaves the Text unchanged, Rule2 only fits the height to the text, and Rule6 is
        /// one line capped by maxWidth only.
        /// </summary>
        public enum RuleID
        {
            Rule0,
            Rule1,     //Two lines for best fit and limit width

            Rule2,

            Rule3,     //One line, limit minmum width

            Rule4,     //Three lines for best fit, limit witdh ([min,max])

            Rule5,     //One line, no limit

            Rule6,

            Rule7,
        }

        [SerializeField]
        protected RuleID myRuleID;
        /// <summary>
        /// minWidth and maxWidth are read only by LimitWidth, as the lower and upper bounds on
        /// sizeDelta.x.
        /// </summary>
        [SerializeField]
        protected float minWidth;
        [SerializeField]
        protected float maxWidth;

        private Text _text;

        public RuleID MyRuleID
        {
            get
            {
                return myRuleID;
            }

            set
            {
                myRuleID = value;
            }
        }
        public float MinWidth
        {
            get
            {
                return minWidth;
            }

            set
            {
                minWidth = value;
            }
        }
        public float MaxWidth
        {
            get
            {
                return maxWidth;
            }

            set
            {
                maxWidth = value;
            }
        }

        /// <summary>
        /// Looks up the Text once and caches it; with no Text on the GameObject it returns null,
        /// and every rule except Rule0 then throws on first use.
        /// </summary>
        private Text MyText
        {
            get
            {
                if(_text == null)
                {
                    _text = gameObject.GetComponent<Text>();
                }

                return _text;
            }
        }

        private void Awake()
        {
            Apply();
        }

        /// <summary>
        /// Needs a Text component on the same GameObject; the wrap mode is set first, so the
        /// measurement uses the rule's wrap mode.
        /// </summary>
        private void ApplyRule(bool wrap, int maxLineCount)
        {
            Text text = MyText;
            if(wrap)
            {
                text.horizontalOverflow = HorizontalWrapMode.Wrap;
            }
            else
            {
                text.horizontalOverflow = HorizontalWrapMode.Overflow;
            }

            string content = text.text;
            Vector2 size = text.rectTransform.rect.size;
            // The generation height is twice the room for maxLineCount lines, so the generator can
            // report lines beyond the cap; for example, 2 lines at font size 20 and spacing 1 give
            // 80.
            size.y = 2 * maxLineCount * text.fontSize * text.lineSpacing;

            var generator = text.cachedTextGenerator;
            var settings = text.GetGenerationSettings(size);
            settings.resizeTextForBestFit = false; // 这里很重要，影响lines的行高度值
            generator.Populate(content, settings);

            // The first line's height is used for every line; with no lines, the font size is
            // used.
            float lineHeight = generator.lines.Count > 0 ? generator.lines[0].height : text.fontSize;
            int lineCount = generator.lines.Count > maxLineCount ? maxLineCount : generator.lines.Count;

            // For example, 3 generated lines of height 23 with a cap of 2 give lineCount 2 and a
            // height of 2 × 23 × 1 = 46, and best fit turns on below.
            float preferredHeight = lineCount * lineHeight * text.lineSpacing;
            text.rectTransform.sizeDelta = new Vector2(text.rectTransform.sizeDelta.x, preferredHeight);

            // 设置一次性重新设置最佳字体，填充并调整字号，使之适合最多maxLineCount行文本
            text.resizeTextForBestFit = generator.lines.Count > maxLineCount;
        }

        private void LimitWidth(bool limitMaxWidth, bool limitMinWidth)
        {
            Text text = MyText;

            float preferredWidth = text.rectTransform.sizeDelta.x;
            if(limitMaxWidth)
            {
                // For example, width 500 with maxWidth 300 and minWidth 100 gives 300; the minimum
                // is applied last, so it wins if minWidth exceeds maxWidth.
                preferredWidth = Mathf.Min(text.rectTransform.sizeDelta.x, maxWidth);
            }

            if(limitMinWidth)
            {
                preferredWidth = Mathf.Max(preferredWidth, minWidth);
            }

            // The limited width is written first, so that preferredHeight measures the text at that
            // width, after ApplyRule has set the height, best fit and wrap mode.
            text.rectTransform.sizeDelta = new Vector2(preferredWidth, text.rectTransform.sizeDelta.y);
            text.rectTransform.sizeDelta = new Vector2(text.rectTransform.sizeDelta.x, text.preferredHeight);
        }

        /// <summary>
        /// Public, so callers can rerun the rule; Awake runs it once when the component loads.
        /// </summary>
        public void Apply()
        {
            switch(myRuleID)
            {
                case RuleID.Rule0:
                    break;
                case RuleID.Rule1:
                    ApplyRule(true, 2);
                    LimitWidth(true, true);
                    break;
                case RuleID.Rule2:
                    // 总是调整高度使之适合文字
                    Text text = MyText;
                    text.rectTransform.sizeDelta = new Vector2(text.rectTransform.sizeDelta.x, text.preferredHeight);
                    break;
                case RuleID.Rule3:
                    ApplyRule(false, 1);
                    LimitWidth(true, true);
                    break;
                case RuleID.Rule4:
                    ApplyRule(true, 3);
                    LimitWidth(true, true);
                    break;
                case RuleID.Rule5:
                    ApplyRule(false, 1);
                    break;
                case RuleID.Rule6:
                    ApplyRule(false, 1);
                    LimitWidth(true, false);
                    break;
            }
        }
    }
}
