/*
 * Ranks a text against a search string: 0 if the lowercased text starts with it, 1 if it contains
 * it, 2 if it contains every space-separated word of a multi-word search, otherwise int.MaxValue.
 */
using System.Linq;
using Common;

namespace ZenreVex.Common.SearchDialog
{
    public class SearchHitPolicyWordByWord : ISearchHitPolicy
    {
        private string _previousComparedText;
        /// <summary>
        /// Words of _previousComparedText, split again only when the search string changes.
        /// </summary>
        private string[] _searchedTexts;
        public int GetHitSearchedTextPriority(string text, string searchedText)
        {
            string _text = text;
            
            _text = _text.ToLower();
            
            // if text contains search
            if (_text.Contains(searchedText))
            {
                // if text begins with search
                if (_text.StartsWith(searchedText))
                    return 0;
                // else if text contains search
                return 1;
            }

            if (_previousComparedText != searchedText)
            {
                _previousComparedText = searchedText;
                _searchedTexts = searchedText.Split(' ').NotEqual("").ToArray();
            }

            // One word was already tested whole above, so only multi-word searches qualify; "pie
            // red" against "Red Apple Pie" gives 2.
            if (_searchedTexts.Length > 1 && _searchedTexts.All(x => _text.Contains(x)))
                return 2;

            return int.MaxValue;
        }
    }
}
