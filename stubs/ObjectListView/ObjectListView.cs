/*
 * Stand-in for BrightIdeasSoftware.ObjectListView: a details list view that fills one row per
 * object from the properties that its columns' AspectName name.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        public ObjectListView()
        {
            this.FullRowSelect = true;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        public void SetObjects(IEnumerable modelObjects)
        {
            var columns = this.Columns.OfType<OLVColumn>().ToList();
            this.BeginUpdate();
            this.Items.Clear();
            foreach (var modelObject in modelObjects)
            {
                var texts = columns.Select(column => column.GetAspectText(modelObject)).ToArray();
                this.Items.Add(new ListViewItem(texts) { Tag = modelObject });
            }

            this.EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        internal string GetAspectText(object modelObject)
        {
            // Only a public property named exactly by AspectName is read here. The real OLVColumn
            // also follows dotted paths and reads fields and methods.
            var property = string.IsNullOrEmpty(this.AspectName) ? null : modelObject.GetType().GetProperty(this.AspectName);
            return property?.GetValue(modelObject)?.ToString() ?? string.Empty;
        }
    }
}
