// Stand-in for Gurock SmartInspect's viewer contexts (no registry serves SmartInspect): text builders whose
// content Session.LogCustomContext writes as the entry's data.
using System;
using System.Text;

namespace Gurock.SmartInspect
{
    public abstract class ViewerContext : IDisposable
    {
        private readonly StringBuilder _data = new StringBuilder();

        public string ViewerData => _data.ToString().TrimEnd();

        public void AppendText(string text) => _data.Append(text);

        public void AppendLine(string line) => _data.Append(line).AppendLine();

        public void Dispose() => _data.Clear();
    }

    public class DataViewerContext : ViewerContext
    {
    }

    public class ValueListViewerContext : ViewerContext
    {
        public void AppendKeyValue(string key, object value) =>
            AppendLine(key + " = " + Session.Format(value));
    }

    public class InspectorViewerContext : ValueListViewerContext
    {
        public void StartGroup(string group) => AppendLine("[" + group + "]");
    }
}
