/*
 * Wraps a StatisticalExpression for editing as text. SetModel shows numeric filter references such
 * as "(12)" as filter names, and GetModel turns the edited text back into a value and filter ids
 * through ParseNames. Any change to Value clears IsVerified. Verify evaluates the parsed text and
 * sets IsVerified and Error, and it can also require a bool or numeric result through the two
 * public flags.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Common;
using Common.Helpers;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Properties;

namespace ZenreVex.Common
{
    public class StatisticalExpressionViewModel : ViewModelBase<StatisticalExpression>
    {
        /// <summary>
        /// Verify reads these flags, and the view model never sets them itself.
        /// </summary>
        public bool ShouldBeBoolean;
        public bool ShouldBeDouble;
        public StatisticalExpressionViewModel(StatisticalExpression model, bool setModel = true, object parent = null) 
            : base(model, setModel, parent)
        {
        }

        public override void SetModel(StatisticalExpression model)
        {
            Value = model.Value;

            var names = new Dictionary<string, string>();
            foreach (var id in model.FiltersIds)
            {
                // When no filter is found, the id's own text is used, so that reference keeps its
                // number.
                names[id.ToString()] = id.GetFilter()?.Name ?? id.ToString();
            }

            // For example, "(7) > 0" with filter 7 named Price becomes "(Price) > 0", and digits
            // in parentheses that are not among FiltersIds stay as they are.
            if (names.Count > 0)
                Value = Regex.Replace(Value, @"\((\d+)\)",
                    m => names.TryGetValue(m.Groups[1].Value, out var name) ? "(" + name + ")" : m.Value);
        }

        public override StatisticalExpression GetModel(StatisticalExpression model)
        {
            var expr = StatisticalExpression.ParseNames(Value);
            model.FiltersIds = expr.FiltersIds;
            model.Value = expr.Value;

            return model;
        }

        public string Value
        {
            get { return _value; }
            set
            {
                // Setting the same text again keeps IsVerified as it is and raises no
                // notification.
                var changed = _value != value;
                _value = value;

                if (!changed)
                    return;

                IsVerified = false;
                RaisePropertyChanged();
            }
        }

        public bool IsVerified
        {
            get { return _isVerified; }
            set
            {
                _isVerified = value;
                // Only a successful check clears Error, so setting false keeps the last message.
                if (value)
                    Error = null;

                RaisePropertyChanged();
            }
        }

        public string Error
        {
            get { return _error; }
            set
            {
                _error = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each read creates a new command instance.
        /// </summary>
        public ICommand VerifyCommand => new RelayCommand(Verify);

        public ICommand OpenHelpCommand => new RelayCommand(OpenHelpExecute);

        public void OpenHelpExecute()
        {
            UrlHelper.OpenUrl(ConfigLanguage.I.Language == Languages.Русский ? 
                "http://docs.example/Help/Index/ExpressionSyntax" : 
                "http://docs.example/Help/Index/ExpressionSyntax", LogSessions.Main);
        }

        private void Verify()
        {
            if (!string.IsNullOrWhiteSpace(Value))
            {
                var expr = StatisticalExpression.ParseNames(Value);

                try
                {
                    var result = ExpressionHelper.TestEvaluate(expr);

                    if (ShouldBeBoolean && !(result is bool))
                    {
                        Error = Properties.Config.ExpressionResultShouldBeBool;
                        IsVerified = false;
                        return;
                    }

                    // The numeric check parses the result's string form, so a numeric string also
                    // passes.
                    if (ShouldBeDouble && !double.TryParse(result.ToString(), out double d))
                    {
                        Error = Properties.Config.ExpressionResultShouldBeNumeric;
                        IsVerified = false;
                        return;
                    }

                    IsVerified = true;
                }
                catch (System.Exception ex)
                {
                    // An exception thrown during evaluation becomes the shown error text.
                    Error = ex.Message;
                    IsVerified = false;
                }
            }
            else
            {
                // Empty or whitespace text counts as verified without being evaluated.
                IsVerified = true;
            }

        }

        private string _value;
        private bool _isVerified;
        private string _error;
    }
}
