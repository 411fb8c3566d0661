/*
 * Looks up localized text in an embedded resource set and applies it to a Windows Forms form, its
 * controls and its menu and status strip items. SetLanguage picks the culture used by later
 * lookups. ApplyLanguageToForm then builds a resource key for the form title and for each control
 * or item, and it replaces the text only when a resource exists for that key.
 */
using System.Text;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;

namespace RENMEMEX
{
    /// <summary>
    /// Reads text from the RENMEMEX.Resources.Resources resource set. A missing key comes back as
    /// "[key]", and callers compare against that marker so the designer text is kept when no
    /// translation exists.
    /// </summary>
    public static class LanguageManager
    {
        private static ResourceManager _resourceManager;
        /// <summary>
        /// GetString passes this culture explicitly, so lookups follow this field rather than the
        /// thread's UI culture. It starts as the culture that is current when the class is first
        /// used.
        /// </summary>
        private static CultureInfo _currentCulture;

        static LanguageManager()
        {
            _resourceManager = new ResourceManager("RENMEMEX.Resources.Resources", Assembly.GetExecutingAssembly());
            _currentCulture = CultureInfo.CurrentCulture;
        }

        public static string GetString(string name)
        {
            try
            {
                // ResourceManager returns null for a key that is absent from the chosen culture
                // and from its fallbacks, and the ?? turns that null into the marker.
                return _resourceManager.GetString(name, _currentCulture) ?? $"[{name}]";
            }
            catch (MissingManifestResourceException)
            {
                return $"[{name}]";
            }
        }

        public static void SetLanguage(string languageCode)
        {
            try
            {
                switch (languageCode)
                {
                    case "zh-CN":
                        _currentCulture = new CultureInfo("zh-CN");
                        break;
                    case "en-US":
                        _currentCulture = new CultureInfo("en-US");
                        break;
                    // Any other code, null included, falls back to en-US.
                    default:
                        _currentCulture = new CultureInfo("en-US"); // 默认英文
                        break;
                }

                // 使当前线程也使用指定的区域性
                Thread.CurrentThread.CurrentCulture = _currentCulture;
                Thread.CurrentThread.CurrentUICulture = _currentCulture;
            }
            catch
            {
                // 出错时使用不变区域性
                _currentCulture = CultureInfo.InvariantCulture;
            }
        }

        public static void ApplyLanguageToForm(Form form)
        {
            // 设置窗体标题
            string titleKey = $"{form.Name}_Title";
            string title = GetString(titleKey);
            if (title != $"[{titleKey}]")
            {
                form.Text = title;
            }

            // 递归更新所有控件
            UpdateControlText(form);
        }

        private static void UpdateControlText(Control control)
        {
            // Text boxes, combo boxes and grids are skipped together with all their children, so
            // user input and cell contents are never replaced.
            if (control is TextBox || control is ComboBox || control is DataGridView)
                return;

            // 尝试更新控件文本
            string textKey = $"{control.Parent?.Name}_{control.Name}_Text";
            // For a button "btnOk" placed directly on "Form1", the key is "Form1_btnOk_Text". The
            // form itself has no Parent, which gives "_Form1_Text"; that key is separate from the
            // "Form1_Title" key used for the title.
            string localizedText = GetString(textKey);
            if (localizedText != $"[{textKey}]")
            {
                control.Text = localizedText;
            }

            // 递归处理菜单项
            if (control is MenuStrip menuStrip)
            {
                UpdateMenuItemsText(menuStrip.Items);
            }
            else if (control is StatusStrip statusStrip)
            {
                UpdateMenuItemsText(statusStrip.Items);
            }

            // 递归处理子控件
            foreach (Control childControl in control.Controls)
            {
                UpdateControlText(childControl);
            }
        }

        private static void UpdateMenuItemsText(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // Top-level strip items have no OwnerItem, so an item "fileMenu" is looked up as
                // "_fileMenu_Text", and a child "openItem" under it as "fileMenu_openItem_Text".
                // The strip's own name is part of neither key.
                string textKey = $"{item.OwnerItem?.Name}_{item.Name}_Text";
                string localizedText = GetString(textKey);
                if (localizedText != $"[{textKey}]")
                {
                    item.Text = localizedText;
                }

                // 递归处理子菜单项
                if (item is ToolStripMenuItem menuItem && menuItem.HasDropDownItems)
                {
                    UpdateMenuItemsText(menuItem.DropDownItems);
                }
            }
        }
    }
}
