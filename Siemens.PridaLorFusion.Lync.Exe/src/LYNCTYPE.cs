namespace Siemens.PridaLorFusion.Lync.Exe {
    /// <summary>
    /// The Lync client installed: Office Communicator or Lync 2010 (Mocha), or Lync 2013.
    /// </summary>
    public enum LYNCTYPE {
        Mocha,
        Lync2013
    }
}
