using System;
using System.Reflection;
using System.Windows.Forms;

namespace RentaZo.Common.Localizer
{
    /// <summary>
    /// Marks a control that localizes itself: a localizer working on its parent leaves it alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RentaZoLocalizedAttribute : Attribute
    {
    }

    /// <summary>
    /// Replaces the designer texts of a control and its children with the ones that the assembly's
    /// string table holds under ROOTNAME.CONTROLNAME (ROOTNAME alone for the root itself).
    /// Texts the table does not hold stay as designed.
    /// </summary>
    public class ControlLocalizer
    {
        public static readonly ControlLocalizer Instance = new ControlLocalizer();

        public void SetAllTexts(Assembly assembly, Control root)
        {
            SetText(assembly, root, root.Name);
            SetChildTexts(assembly, root, root.Name);
        }

        private void SetChildTexts(Assembly assembly, Control parent, string rootName)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.GetType().IsDefined(typeof(RentaZoLocalizedAttribute), true))
                    continue;
                SetText(assembly, child, rootName + "." + child.Name);
                SetChildTexts(assembly, child, rootName);
            }
        }

        private void SetText(Assembly assembly, Control control, string key)
        {
            string text = RentaZoResourceManager.Instance.GetString(assembly, key);
            if (text != null)
                control.Text = text;
        }
    }
}
