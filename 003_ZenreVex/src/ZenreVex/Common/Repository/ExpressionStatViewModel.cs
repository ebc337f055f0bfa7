/*
 * Edits an ExpressionStat by pairing the base multi-entity fields with a nested
 * StatisticalExpressionViewModel, which is rebuilt on every SetModel and written back on GetModel.
 */
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public class ExpressionStatViewModel : MultiEntityViewModel<ExpressionStat>
    {
        public ExpressionStatViewModel(ExpressionStat model) 
            : base(model)
        {        
        }

        public override void SetModel(ExpressionStat model)
        {
            base.SetModel(model);
            // A fresh child view model is created for each model, and the setter raises
            // PropertyChanged so bindings switch to it.
            Expression = new StatisticalExpressionViewModel(model.Expression)
            {
                ShouldBeDouble = true
            };
        }

        public override ExpressionStat GetModel(ExpressionStat model)
        {
            // Base fields are copied first, then the expression is taken from the child view
            // model.
            base.GetModel(model);
            model.Expression = Expression.GetModel();
            return model;
        }

        public StatisticalExpressionViewModel Expression
        {
            get { return _expression; }
            set
            {
                _expression = value;
                RaisePropertyChanged();
            }
        }

        private StatisticalExpressionViewModel _expression;
    }
}
