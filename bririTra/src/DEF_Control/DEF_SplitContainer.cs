/*
 * Persists each split container's splitter position in the XML UI style settings, loaded on demand
 * and saved on dispose.
 */
using System.Windows.Forms;

namespace bririTra.DEF_Control
{
    public class DEF_SplitContainer : SplitContainer
    {
        string configName;
        /// <summary>
        /// Recursively visits the control tree, loading settings only for controls whose exact type
        /// is DEF_SplitContainer.
        /// </summary>
        public static void SetDistance(Control control)
        {
            if (control.GetType() == typeof(DEF_SplitContainer))
            {
                (control as DEF_SplitContainer).LoadConfig();
            }
            foreach (Control item in control.Controls)
            {
                SetDistance(item);
            }
        }

        private void saveConfig()
        {
            // Nothing is saved unless LoadConfig built the key first.
            if (string.IsNullOrEmpty(configName)) return;
            wfp.classlibrary.WFPConfig.SetReloadXmlUIStyle(configName, this.SplitterDistance.ToString(), "");
        }

        /// <summary>
        /// Key example: container sc1 on form Main of product App gives SC_App_Mainsc1; an
        /// unparsable stored value leaves the distance unchanged.
        /// </summary>
        public void LoadConfig()
        {
            configName = "SC_"; 
            Form form = this.FindForm();
            if (form != null)
            {
                 configName = configName + form.ProductName + "_" + form.Name;
                  
            }
            configName += this.Name;
            string splitDistanceValue = wfp.classlibrary.WFPConfig.GetXmlUIStyleValue(configName);
            int splitterDistance;
            if (int.TryParse(splitDistanceValue, out splitterDistance))
            {
                this.SplitterDistance = splitterDistance;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                this.saveConfig();
            }
            base.Dispose(disposing);
        }
    }
}
