using System;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class TemplatableEntityDialogViewModel<T, TViewModel>
    {
        /// <summary>
        /// The editor's dialog of a templatable entity (font, background, border): the custom entity and the saved
        /// templates of T (the program's repository and factory of them); what is applied goes to the observer.
        /// </summary>
        public TemplatableEntityDialogViewModel(ITemplatedEntityDialogObserver<T> dialogObserver, Func<T, TViewModel> viewModelCreator)
        {
            DialogObserver = dialogObserver;
            this.viewModelCreator = viewModelCreator;
            Factory = Workflow.Get<Factory<Model.Template<T>>>();
            Repository = Workflow.Get<Repository<Model.Template<T>>>();
            Templates = new ListViewModel<Model.Template<T>, TemplateViewModel<T, TViewModel>>(
                Repository.ListObjects.ToList(), null, x => new TemplateViewModel<T, TViewModel>(x, viewModelCreator));
            InitializeCommands();
        }
    }
}
