using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.HelpProvider
{
  /// <summary>
  /// This class is used to extract page related information from Html help.
  /// </summary>
  public class SiteMapReader
  {
    /// <summary>
    /// Static and only appended to, so reading the site map twice leaves duplicate pages, and the
    /// first match wins on lookup.
    /// </summary>
    private static readonly List<PageInfo> _siteInfo = new List<PageInfo>();

    /// <summary>
    /// Read the SiteMap which specifies the info about all htm files in the Html help.
    /// </summary>
    /// <param name="siteMapFile"></param>
    public static void ReadSiteMap(string siteMapFile)
    {
      try
      {
        XElement siteMap = XElement.Load(siteMapFile);

        XmlDocument xmlDoc = new XmlDocument();
        // The loaded XElement is turned back into text and parsed again, so both XML APIs read the
        // same content.
        xmlDoc.LoadXml(siteMap.ToString());
        // Matches "page" elements at any depth, so nested pages are flattened into one list.
        XmlNodeList pageList = xmlDoc.GetElementsByTagName("page");
        foreach (XmlNode pageNode in pageList)
        {
          PageInfo pi = new PageInfo();
          foreach (XmlAttribute attitem in pageNode.Attributes)
          {
            if (attitem.Name == "role")
            {
              pi.PageRole = attitem.Value;
            }
            else if (attitem.Name == "title")
            {
              pi.PageTitle = attitem.Value;
            }
            else if (attitem.Name == "id")
            {
              pi.PageID = attitem.Value;
            }
            else if (attitem.Name == "href")
            {
              pi.PageFile = attitem.Value;
            }

            // Help id used by application context help.
            else if (attitem.Name == "help-id")
            {
              pi.HelpID = attitem.Value;
            }
          }

          _siteInfo.Add(pi);
        }
      }
      catch (Exception ex)
      {
        // A missing or malformed file is only logged; pages added before the failure stay in the
        // list.
        Logger.LogError(ex, "Could not load sitemap.xml file ReadSiteMap()");
      }
    }

    /// <summary>
    /// Given a help ID, find the target HTML page from the Html file of application context help.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetPageHelpAddress(string id)
    {

      string url = string.Empty;
      // Returns an empty string when nothing has been loaded.
      if (_siteInfo.Count == 0) return url;

      var info = _siteInfo.Find(i => i.HelpID == id);
      if (info != null)
      {
        url = info.PageFile;
      }    

      // An unknown id or a page with an empty href falls back to the root page; without a root
      // page the result is null, not empty.
      if (string.IsNullOrEmpty(url))
      {
        url = _siteInfo.FirstOrDefault(i => i.PageRole == "root")?.PageFile;
      }
      return url;
    }
  }

  /// <summary>
  /// Information about a single page of the Html help.
  /// </summary>
  public class PageInfo
  {
    public string PageRole { get; set; }
    public string PageTitle { get; set; }
    public string PageID { get; set; }
    public string PageFile { get; set; }
    public string HelpID { get; set; }

    public PageInfo()
    {
      PageRole = string.Empty;
      PageTitle = string.Empty;
      PageID = string.Empty;
      PageFile = string.Empty;
      HelpID = string.Empty;
    }
  }
}
