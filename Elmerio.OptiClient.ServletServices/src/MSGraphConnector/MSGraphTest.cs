/*
 * A small test form takes a Graph connector and shows two buttons and a multiline result box.
 * Out-of-office data from a Graph JSON response maps onto read-only classes that Newtonsoft.Json
 * fills through private fields. ResponseResult holds an HTTP status, body, latency, headers and
 * exception. TokenCacheHelper keeps the MSAL token cache in a file encrypted for the current
 * Windows user.
 */
using Siemens.OptiClient.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Schema;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json;

using Microsoft.Identity.Client;

using System.Net.Http.Headers;
using Siemens.Runtime;
using System.Management;

namespace Elmerio.OptiClient.ServletServices.MSGraphConnector
{
  public class MSGraphTest : Form
  {
    private MSGraphConnector _MSGraphConnector;

    private Siemens.OptiClient.Forms.Button buttonLogin;
    private Siemens.OptiClient.Forms.Button buttonGetOoO;
    private Siemens.OptiClient.Forms.Textbox textboxResult;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Controls are built before the connector is stored; only the click handlers read the field,
    /// and they cannot fire before the form is shown.
    /// </summary>
    public MSGraphTest(MSGraphConnector MSGraphConnector)
    {
      InitializeComponent();
      _MSGraphConnector = MSGraphConnector;
    }

    private void buttonLogin_Click(object sender, EventArgs e)
    {
      if (_MSGraphConnector != null)
      {

      }
    }


    private void buttonGetOoO_Click(object sender, EventArgs e)
    {
      if (_MSGraphConnector != null)
      {

      }
    }


    /// <summary>
    /// The designer container is released only when disposing is true, on an explicit Dispose
    /// rather than finalization; Form then frees its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.buttonLogin = new Siemens.OptiClient.Forms.Button();
      this.buttonGetOoO = new Siemens.OptiClient.Forms.Button();
      this.textboxResult = new Siemens.OptiClient.Forms.Textbox();
      this.SuspendLayout();
      // 
      // buttonLogin
      // 
      this.buttonLogin.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.HorizontalGradient;
      this.buttonLogin.DragSize = new System.Drawing.Size(4, 4);
      this.buttonLogin.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonLogin.Location = new System.Drawing.Point(32, 33);
      this.buttonLogin.Name = "buttonLogin";
      this.buttonLogin.Size = new System.Drawing.Size(80, 24);
      this.buttonLogin.TabIndex = 0;
      this.buttonLogin.Text = "Execute Login";
      this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
      // 
      // buttonGetOoO
      // 
      this.buttonGetOoO.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.HorizontalGradient;
      this.buttonGetOoO.DragSize = new System.Drawing.Size(4, 4);
      this.buttonGetOoO.DropDownArrowColor = System.Drawing.Color.Black;
      this.buttonGetOoO.Location = new System.Drawing.Point(32, 76);
      this.buttonGetOoO.Name = "buttonGetOoO";
      this.buttonGetOoO.Size = new System.Drawing.Size(80, 24);
      this.buttonGetOoO.TabIndex = 1;
      this.buttonGetOoO.Text = "Get OoO";
      this.buttonGetOoO.Click += new System.EventHandler(this.buttonGetOoO_Click);
      // 
      // textboxResult
      // 
      this.textboxResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textboxResult.Location = new System.Drawing.Point(2, 133);
      this.textboxResult.Multiline = true;
      this.textboxResult.Name = "textboxResult";
      this.textboxResult.Size = new System.Drawing.Size(631, 247);
      this.textboxResult.TabIndex = 2;
      // 
      // MSGraphTest
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(636, 382);
      this.Controls.Add(this.textboxResult);
      this.Controls.Add(this.buttonGetOoO);
      this.Controls.Add(this.buttonLogin);
      this.Name = "MSGraphTest";
      this.Text = "MSGraphTest";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  public class OutOfOffice
  {
    public string OdataContext { get { return _odataContext; } }

    [JsonProperty("@odata.context")]
    private string _odataContext;

    public List<Value> ValueList { get { return _valueList; } }

    [JsonProperty("value")]
    private List<Value> _valueList;
  }

  public class Value
  {
    public EmailAddress EmailAddress { get { return _emailAddress; } }

    [JsonProperty("emailAddress")]
    private EmailAddress _emailAddress;

    public AutomaticReplies AutomaticReplies { get { return _automaticReplies; } }

    [JsonProperty("automaticReplies")]
    private AutomaticReplies _automaticReplies;
  }

  public class EmailAddress
  {
    public string Name { get { return _name; } }

    [JsonProperty("name")]
    private string _name;

    public string Address { get { return _address; } }

    [JsonProperty("address")]
    private string _address;
  }

  public class AutomaticReplies
  {
    public string Message { get { return _message; } }

    [JsonProperty("message")]
    private string _message;

    public MessageLanguage MessageLanguage { get { return _messageLanguage; } }

    [JsonProperty("messageLanguage")]
    private MessageLanguage _messageLanguage;
  }

  public class MessageLanguage
  {
    public string Locale { get { return _locale; } }

    [JsonProperty("locale")]
    private string _locale;

    public string DisplayName { get { return _displayName; } }

    [JsonProperty("displayName")]
    private string _displayName;
  }

  public class ResponseResult
  {
    public HttpStatusCode StatusCode { get; set; }
    public string Content { get; set; }
    
    /// <summary>
    /// Latency in Milliseconds
    /// </summary>
    public long Latency { get; set; }
    public Exception Exception { get; set; }
    public HttpResponseHeaders Headers { get; set; }
  }

  static class TokenCacheHelper
  {
    /// <summary>
    /// Path to the token cache
    /// </summary>
    public static string CacheFilePath { get; private set; }

    /// <summary>
    /// Both callbacks share this lock, so a read and a write of the cache file from different
    /// threads in this process never overlap.
    /// </summary>
    private static readonly object FileLock = new object();

    static TokenCacheHelper()
    {
      // If resolving the config folder throws InvalidOperationException, the file name is appended
      // directly to the executing assembly's location string.
      try
      {
        CacheFilePath = System.IO.Path.Combine(Siemens.OptiClient.Runtime.Path.ConfigPath, "msalcache.bin3");
      }
      catch (InvalidOperationException)
      {
        CacheFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location + "msalcache.bin3";
      }
    }

    public static void BeforeAccessNotification(TokenCacheNotificationArgs args)
    {
      lock (FileLock)
      {
        // With no file yet, null is passed instead of bytes; otherwise the bytes are decrypted
        // with DPAPI for the current user, so another account cannot read them.
        args.TokenCache.DeserializeMsalV3(File.Exists(CacheFilePath)
            ? System.Security.Cryptography.ProtectedData.Unprotect(File.ReadAllBytes(CacheFilePath), null, System.Security.Cryptography.DataProtectionScope.CurrentUser)
            : null);
      }
    }

    /// <summary>
    /// The file is written only when MSAL reports a change, so plain token reads do not rewrite it;
    /// encryption uses the same user scope that the read side expects.
    /// </summary>
    public static void AfterAccessNotification(TokenCacheNotificationArgs args)
    {
      // if the access operation resulted in a cache update
      if (args.HasStateChanged)
      {
        lock (FileLock)
        {
          // reflect changes in the persistent store
          File.WriteAllBytes(CacheFilePath,
                             System.Security.Cryptography.ProtectedData.Protect(args.TokenCache.SerializeMsalV3(), null, System.Security.Cryptography.DataProtectionScope.CurrentUser)
                             );
        }
      }
    }

    /// <summary>
    /// Call this method to hook up token cache serialization.
    /// </summary>
    internal static void EnableSerialization(ITokenCache tokenCache)
    {
      // Both hooks belong on the same cache: without the first, saved tokens are never reloaded,
      // and without the second, updates are never saved.
      tokenCache.SetBeforeAccess(BeforeAccessNotification);
      tokenCache.SetAfterAccess(AfterAccessNotification);
    }
  }

}
