/*
 * Backs a start view: the list of UI cultures and the chosen one, a show-help-on-start flag kept
 * in Config, two commands that open web pages, and an about text. The constructor fills Locales
 * right away. LocaleChange then sends CurrentLocale to the service client, if there is one, and
 * passes the new culture to NetView. Failures in that path are logged and do not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using AuxControls;
using C1.WPF.FlexGrid;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetControlLibrary.Views.Receiver;

namespace NetControlLibrary
{
  public class ViewIntro
  {
    public List<CultureInfo> Locales { get; private set; }
    public CultureInfo CurrentLocale { get; set; }
    public bool IsNetHub { get; set; }

    private readonly NavigateParams _nav;

    public ViewIntro(NavigateParams nav)
    {
      _nav = nav;
      GetLocales();
    }

    public bool Close()
    {
      return true;
    }

    public bool DisplayOnStart
    {
      get { return Config.Instance.DisplayHelpOnStart; }
      set { Config.Instance.DisplayHelpOnStart = value; }
    }

    public void HomePageGo()
    {
      Process.Start(new ProcessStartInfo("http://vendor.example/products/software/netview.html"));
    }

    public void GnssPageGo()
    {
      Process.Start(new ProcessStartInfo("http://vendor.example/index.html"));
    }

    public void GetInfoText(TextBlock infoText)
    {
      var assembly = Assembly.GetEntryAssembly();
      var name = assembly.GetName();
      infoText.Text = Resources.AboutString + " " +
                      name.Name + " \r\n" + Resources.ProductVersionString + " " +
                      name.Version.Major + "." + name.Version.Minor + " " +
                      Resources.BuildString + " " + name.Version.Build + "." + name.Version.Revision + "\r\n" +
                      Resources.CopyrightString + "\r\n" + Resources.RightsRservedString;
    }

    public void GetLocales()
    {
      var allLocales = UIUtilities.GetLocales(Assembly.GetExecutingAssembly());
      // en-US always comes first. Names that CultureInfo rejects are skipped without notice.
      Locales = new List<CultureInfo> { new CultureInfo("en-US") };

      foreach (var lcl in allLocales)
      {
        CultureInfo locale;
        try
        {
          locale = new CultureInfo(lcl);
        }
        catch
        {
          continue;
        }
        Locales.Add(locale);
      }

      // A thread culture missing from the list falls back to en-US. For example, de-AT falls back
      // even when de is listed.
      CurrentLocale = Thread.CurrentThread.CurrentUICulture;
      if (!Locales.Contains(CurrentLocale))
        CurrentLocale = new CultureInfo("en-US");
    }

    public void LocaleChange()
    {
      try
      {
        // With no service client the call is skipped. If the call throws, LocaleChangeEvent does
        // not run, and the exception is only logged.
        if (_nav.Client.WcfClient != null)
          _nav.Client.WcfClient.LocaleSetCurrent(CurrentLocale.Name);
        LocaleChangeEvent();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    public virtual void LocaleChangeEvent()
    {
      NetView.Instance.LocaleChanged(CurrentLocale);
    }
  }
}
