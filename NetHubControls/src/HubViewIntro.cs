using System.Threading;
using NetControlLibrary;

namespace NetHubControls
{
    /// <summary>
    /// The hub's welcome page: a language chosen there holds for the views opened after it.
    /// </summary>
    public class HubViewIntro : ViewIntro
    {
        public HubViewIntro(NavigateParams nav) : base(nav)
        {
        }

        public override void LocaleChangeEvent()
        {
            BraleTra.Config.Instance.CurrentLocale = CurrentLocale.Name;
            Thread.CurrentThread.CurrentCulture = CurrentLocale;
            Thread.CurrentThread.CurrentUICulture = CurrentLocale;
        }
    }
}
