using Microsoft.Practices.Prism.Events;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Событие - выделена(кликнута) строка с действием
    /// </summary>
    public class ActionRowSelected : CompositePresentationEvent<ActionRowViewModel>
    {

    }

    /// <summary>
    /// Событие - снято выделение(кликнута другая строка) с текущей строки
    /// </summary>
    public class ActionRowUnselected : CompositePresentationEvent<ActionRowViewModel>
    {

    }
}
