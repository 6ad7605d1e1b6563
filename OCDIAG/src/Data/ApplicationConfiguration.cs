/*
 * Tracks which diagnosed applications are selected. ApplicationChoose pairs a show flag with a
 * checked flag. ApplicationConfiguration keeps one process-wide list of APLICATION values: add
 * fills it without duplicates, and contains and get read it back. The single instance is created
 * the first time getInstance is called. If the list is null, add does nothing and contains returns
 * false.
 */
namespace OCDIAG.Data
{
    using System.Collections.Generic;

    public class ApplicationChoose
    {
        private bool _show = false;
        private bool _checked = false;
        public ApplicationChoose(bool toShow, bool isChecked)
        {
            _show = toShow;
            _checked = isChecked;
        }
        /// <summary>
        /// Only the exact string "1" sets checked. Any other value, including "true" or "TRUE",
        /// leaves it false, and a null argument throws on Equals.
        /// </summary>
        public ApplicationChoose(bool toShow, string isChecked)
        {
            _show = toShow;
            _checked = false;
            if (isChecked.Equals("1")) { _checked = true; }
        }
        public bool toShow()
        {
            return _show;
        }
        public bool isChecked()
        {
            return _checked;
        }
    }
    internal class ApplicationConfiguration
    {
        private static ApplicationConfiguration INSTANCE;
        private List<Defaults.APLICATION> appList;
        /// <summary>
        /// Every caller gets the same object, so values added through any caller are seen by all of
        /// them.
        /// </summary>
        public static ApplicationConfiguration getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new ApplicationConfiguration();
            }
            return INSTANCE;
        }
        private ApplicationConfiguration()
        {
            try
            {
                appList = new List<Defaults.APLICATION>();
            }
            catch (System.Exception)
            {
                appList = null;
            }
        }
        public void add(Defaults.APLICATION app)
        {
            if (appList == null) return;
            if (!appList.Contains(app))
            {
                appList.Add(app);
            }
        }
        public bool contains(Defaults.APLICATION app)
        {
            if (appList == null) return false;
            else
                return appList.Contains(app);
        }
        /// <summary>
        /// Returns the list field itself, so a caller that adds to it directly skips the duplicate
        /// check in add. The result is null if the constructor failed to create the list.
        /// </summary>
        public List<Defaults.APLICATION> get()
        {
            return appList;
        }
    }// end class
}// end namespace
