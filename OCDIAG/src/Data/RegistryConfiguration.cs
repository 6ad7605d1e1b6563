using System;
using Microsoft.Win32;
using CustomUtils.Log;
using OCDIAG.Utils;
using OCDIAG.Forms;

namespace OCDIAG.Data
{
    /// <summary>
    /// Switches client trace settings stored as registry values. Flags are written as 1 or 0 and
    /// read back as strings. A flag counts as on only when it reads exactly "1".
    /// </summary>
    public class RegistryConfiguration : ITraceConfiguration
    {

        private string _regRootKey;
        private string _regSoftOlaSciKey;

        private RegistryUtils _registryHandlerODC = null;
        private RegistryUtils _registryHandlerMSI = null;
        private RegistryUtils _registryHandlerEXTENS = null;
        private RegistryUtils _registryHandlerSOFTOLA = null;
        private RegistryUtils _registryHandlerSCI = null;
        private RegistryUtils _registryHandlerDLC = null;


        /// <summary>
        /// A null hive argument falls back to "CurrentUser". EXTENS and DLC always use CurrentUser.
        /// regKey is the key for the ODC, MSI, EXTENS and DLC values; regSoftOlaKey is the key for
        /// SOFTOLA and SCI.
        /// </summary>
        public RegistryConfiguration(string regKey, string regODC, string regMSI, string regSoftOlaKey, string regSoftOlaSci)
        {
            if (regODC != null)
                _registryHandlerODC = new RegistryUtils(regODC);
            else
                _registryHandlerODC = new RegistryUtils("CurrentUser");

            if (regMSI != null)
                _registryHandlerMSI = new RegistryUtils(regMSI);
            else
                _registryHandlerMSI = new RegistryUtils("CurrentUser");

            _registryHandlerEXTENS = new RegistryUtils("CurrentUser");

            if (regSoftOlaSci != null)
            {
                _registryHandlerSOFTOLA = new RegistryUtils(regSoftOlaSci);
                _registryHandlerSCI = new RegistryUtils(regSoftOlaSci);
            }
            else
            {
                _registryHandlerSOFTOLA = new RegistryUtils("CurrentUser");
                _registryHandlerSCI = new RegistryUtils("CurrentUser");

            }
            _registryHandlerDLC = new RegistryUtils("CurrentUser");

            // This overrides the branch above, so SOFTOLA always uses CurrentUser. Only SCI
            // follows regSoftOlaSci.
            _registryHandlerSOFTOLA = new RegistryUtils("CurrentUser");

            _regRootKey = regKey;
            _regSoftOlaSciKey = regSoftOlaKey;
        }

        /// <summary>
        /// EXTENS and DLC are not touched here because they are already CurrentUser.
        /// </summary>
        public void SetCurrentUserRegistry()
        {
            _registryHandlerODC = new RegistryUtils("CurrentUser");
            _registryHandlerMSI = new RegistryUtils("CurrentUser");
            _registryHandlerSOFTOLA = new RegistryUtils("CurrentUser");
            _registryHandlerSCI = new RegistryUtils("CurrentUser");
        }

        /// <summary>
        /// Every setter that completes a write calls this, so the informer shows the new state.
        /// </summary>
        public void update()
        {
            TraceConfigurationInformer.getInstance().refreshContent();
        }

        public bool isInstalled()
        {
            return true;
        }


        /// <summary>
        /// A missing value, any value other than "1", or a read exception gives false.
        /// </summary>
        public bool isTraceOn()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerODC.Read(_regRootKey, "WriteToFile");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public bool isTraceOnExtens()
        {

            try
            {
                // 2023-10-09: Handle PridaLor Client Log type
                string key = MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile" : "WriteLog";
                key = _registryHandlerEXTENS.Read(_regRootKey, key);
                if (key != null)
                {
                    if (key.Equals(1 + "")) return true;
                    if (key.Equals("0")) return false;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        public bool isTraceOnSoftOla()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerSOFTOLA.Read(_regSoftOlaSciKey, "WriteToFile");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public bool isTraceOnSci()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerSCI.Read(_regSoftOlaSciKey, "SciTrace");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public bool isTraceCitrixICAChannelOn()
        {

            bool result = false;

            try
            {
                string key = _registryHandlerODC.Read(_regRootKey, "ICATrace");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return result;


        }

        public bool isVerboseTraceOn()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerDLC.Read(_regRootKey, "DlcTraceVerbose");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public bool isXmlContentTraceOn()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerDLC.Read(_regRootKey, "DLCTraceXMLContent");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public bool isTransformVerboseTraceOn()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerDLC.Read(_regRootKey, "DLCTransformTraceVerbose");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }



        public void setTraceOn()
        {
            _registryHandlerODC.Write(_regRootKey, "WriteToFile", RegistryConst.WRITE_TO_FILE_ON, true);
            // Also mirrors the flag into the WebViewer trace key under HKEY_CURRENT_USER as a
            // DWORD, whatever hive the ODC handler uses.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Siemens\PridaLor\WebViewer\Trace", "WriteToFile", RegistryConst.WRITE_TO_FILE_ON, RegistryValueKind.DWord);
            update();
        }


        public void setTraceOnExtens()
        {
            // 2023-10-09: Handle PridaLor Client Log type
            string key = MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile" : "WriteLog"; 
            _registryHandlerEXTENS.Write(_regRootKey, key, 1, true);
            update();
        }


        public void setTraceOnSoftOla()
        {
            _registryHandlerSOFTOLA.Write(_regSoftOlaSciKey, "WriteToFile", RegistryConst.SOFTOLA_WRITE_TO_FILE_ON, false);
            update();

        }

        public void setTraceOnSci()
        {
            _registryHandlerSCI.Write(_regSoftOlaSciKey, "SciTrace", RegistryConst.SCI_WRITE_TO_FILE_ON, false);
            update();

        }


        public void setTraceCitrixICAChannelOn()
        {
            _registryHandlerODC.Write(_regRootKey, "ICATrace", RegistryConst.CITRIXICACHANNEL_TRACE_ON, true);
            update();

        }

        public void setTraceVerboseOn()
        {
            _registryHandlerDLC.Write(_regRootKey, "DlcTraceVerbose", 1, true);
            update();

        }

        public void setTraceXmlContentOn()
        {
            _registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContent", 1, true);
            update();
        }

        public void setTraceTransformVerboseOn()
        {
            _registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbose", 1, true);
            update();
        }

        public void setTraceOff()
        {
            _registryHandlerODC.Write(_regRootKey, "WriteToFile", RegistryConst.WRITE_TO_FILE_OFF, true);
            // Keeps the WebViewer mirror in step when turning tracing off.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Siemens\PridaLor\WebViewer\Trace", "WriteToFile", RegistryConst.WRITE_TO_FILE_OFF, RegistryValueKind.DWord);
            update();
        }

        public void setTraceOffExtens()
        {
            // 2023-10-09: Handle PridaLor Client Log type
            string key = MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile" : "WriteLog"; 
            _registryHandlerEXTENS.Write(_regRootKey, key, 0, true);
            update();
        }

        public void setTraceOffSoftOla()
        {
            _registryHandlerSOFTOLA.Write(_regSoftOlaSciKey, "WriteToFile", RegistryConst.SOFTOLA_WRITE_TO_FILE_OFF, false);
            update();

        }

        public void setTraceOffSci()
        {
            _registryHandlerSCI.Write(_regSoftOlaSciKey, "SciTrace", RegistryConst.SCI_WRITE_TO_FILE_OFF, false);
            update();

        }


        public void setTraceCitrixICAChannelOff()
        {
            _registryHandlerODC.Write(_regRootKey, "ICATrace", RegistryConst.CITRIXICACHANNEL_TRACE_OFF, true);
            update();

        }


        public void setTraceVerboseOff()
        {
            _registryHandlerDLC.Write(_regRootKey, "DlcTraceVerbose", 0, true);
            update();
        }
        public void setTraceXmlContentOff()
        {
            _registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContent", 0, true);
            update();
        }

        public void setTraceTransformVerboseOff()
        {
            _registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbose", 0, true);
            update();
        }

        /// <summary>
        /// Exceptions are swallowed. If the first write fails, neither the mirror write nor update
        /// runs.
        /// </summary>
        public void setTracePath(string path)
        {
            try
            {
                _registryHandlerODC.Write(_regRootKey, "PathFile", path, true);
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Siemens\PridaLor\WebViewer\Trace", "PathFile", path, RegistryValueKind.String);
                update();
            }
            catch (Exception)
            {
            }
        }

        public void setTracePathExtens(string path)
        {
            try
            {
                _registryHandlerEXTENS.Write(_regRootKey, "PathFile", path, true);
                update();
            }
            catch (Exception ex)
            {
            }
        }

        public void setTracePathSoftOla(string path)
        {
            try
            {
                _registryHandlerSOFTOLA.Write(_regSoftOlaSciKey, "PathFile", path, false);
                update();
            }
            catch (Exception ex)
            {
            }
        }

        public void setTracePathSci(string path)
        {
            try
            {
                _registryHandlerSCI.Write(_regSoftOlaSciKey, "SciPathFile", path, false);
                update();
            }
            catch (Exception ex)
            {
            }
        }

        public void setDLCTraceXMLContentPath(string path)
        {
            try
            {
                _registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContentPath", path, true);
                update();
            }
            catch (Exception ex)
            {
            }
        }

        public void setDLCTransformTraceVerbosePath(string path)
        {
            try
            {
                _registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbosePath", path, true);
                update();
            }
            catch (Exception ex)
            {
            }
        }


        public bool isMSITraceOn()
        {

            bool rc = false;

            try
            {
                string key = _registryHandlerMSI.Read(_regRootKey, "MSITrace");
                if (key != null)
                {
                    if (key.Equals(1 + ""))
                    {
                        rc = true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return rc;
        }

        public void setMSITraceOn()
        {
            _registryHandlerMSI.Write(_regRootKey, "MSITrace", RegistryConst.MSI_TRACE_ON, true);
            update();
        }

        public void setMSITraceOff()
        {
            _registryHandlerMSI.Write(_regRootKey, "MSITrace", RegistryConst.MSI_TRACE_OFF, true);
            update();
        }

        /// <summary>
        /// "MSI.txt" is appended directly, so file should end in a separator. Example: "C:\Trace\"
        /// becomes "C:\Trace\MSI.txt".
        /// </summary>
        public void setMSITraceFile(string file)
        {
            _registryHandlerMSI.Write(_regRootKey, "MSITraceFile", file + "MSI.txt", true);
        }

        public void setSoftOlaTraceFile(string file)
        {
            // Stored exactly as given. Unlike the MSI and SCI variants, no file name is appended,
            // and update is not called.
            _registryHandlerSOFTOLA.Write(_regSoftOlaSciKey, "PathFile", file, false);
        }

        public void setSciTraceFile(string file)
        {
            // Example: "C:\Trace\" becomes "C:\Trace\SCITrace.txt".
            _registryHandlerSCI.Write(_regSoftOlaSciKey, "SciPathFile", file + "SCITrace.txt", false);
        }

        /// <summary>
        /// A missing or empty value is returned as null, never as "".
        /// </summary>
        public string getTracePath()
        {

            string result = _registryHandlerODC.Read(_regRootKey, "PathFile");

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return null;
        }

        public string getTracePathExtens()
        {

            string result = _registryHandlerEXTENS.Read(_regRootKey, "PathFile");

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return null;
        }

        public string getTracePathSoftOla()
        {

            string result = _registryHandlerSOFTOLA.Read(_regSoftOlaSciKey, "PathFile");

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return null;
        }

        public string getTracePathSci()
        {

            string result = _registryHandlerSCI.Read(_regSoftOlaSciKey, "SciPathFile");

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return null;
        }

        public void setDeleteFilesAfterXDays(int days)
        {
            _registryHandlerODC.Write(_regRootKey, "DeleteXDaysOldFiles", days, true);
            update();
        }

        public void setDeleteFilesAfterXDaysExtens(int days)
        {
            _registryHandlerEXTENS.Write(_regRootKey, "DeleteXDaysOldFiles", days, true);
            update();
        }

        /// <summary>
        /// -1 means the value is not set. A non-numeric value makes Convert.ToInt32 throw to the
        /// caller.
        /// </summary>
        public int getDeleteFilesAfterXDays()
        {

            int result = -1;

            string value = _registryHandlerODC.Read(_regRootKey, "DeleteXDaysOldFiles");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public int getDeleteFilesAfterXDaysExtens()
        {

            int result = -1;

            string value = _registryHandlerEXTENS.Read(_regRootKey, "DeleteXDaysOldFiles");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public void setTraceLevel(string level)
        {
            _registryHandlerODC.Write(_regRootKey, "level", level, true);
            update();
        }

        /// <summary>
        /// Returns "?" when the value is not set. The value is uppercased, so "debug" is reported
        /// as "DEBUG".
        /// </summary>
        public string getTraceLevel()
        {

            string result = "?";

            string value = _registryHandlerODC.Read(_regRootKey, "level");

            if (!string.IsNullOrEmpty(value))
            {
                value = value.ToUpper();
                result = value;
            }

            return result;
        }


        /// <summary>
        /// -1 means the value is not set. A non-numeric value throws to the caller.
        /// </summary>
        public int getAmountOfFile()
        {

            int result = -1;

            string value = _registryHandlerODC.Read(_regRootKey, "Files");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public int getAmountOfFileExtens()
        {

            int result = -1;

            string value = _registryHandlerEXTENS.Read(_regRootKey, "Files");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public void setAmountOfFile(int amount)
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "Files", amount, true);
                update();
            }
        }

        public void setAmountOfFileExtens(int amount)
        {
            if (_registryHandlerEXTENS != null)
            {
                _registryHandlerEXTENS.Write(_regRootKey, "Files", amount, true);
                update();
            }
        }

        /// <summary>
        /// -1 means the value is not set. A non-numeric value throws to the caller.
        /// </summary>
        public int getMaxFileSize()
        {

            int result = -1;

            string value = _registryHandlerODC.Read(_regRootKey, "MaxFileSize");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public int getMaxFileSizeExtens()
        {

            int result = -1;

            string value = _registryHandlerEXTENS.Read(_regRootKey, "MaxFileSize");

            if (!string.IsNullOrEmpty(value))
            {
                result = Convert.ToInt32(value);
                return result;
            }
            return result;
        }

        public void setMaxFileSize(int size)
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "MaxFileSize", size, true);
                update();
            }
        }
        public void setMaxFileSizeExtens(int size)
        {
            if (_registryHandlerEXTENS != null)
            {
                _registryHandlerEXTENS.Write(_regRootKey, "MaxFileSize", size, true);
                update();
            }
        }

        public void setShowThreadInfoOn()
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "showThreadInfo", 1, true);
                update();
            }
        }

        public void setShowThreadInfoOff()
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "showThreadInfo", 0, true);
                update();
            }
        }

        /// <summary>
        /// Only "0" and "1" are recognized. Any other string reads as off.
        /// </summary>
        public bool isShowThreadInfoOn()
        {
            bool result = false;
            string value = _registryHandlerODC.Read(_regRootKey, "showThreadInfo");
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Equals(Convert.ToString(0)))
                {
                    result = false;
                }
                else if (value.Equals(Convert.ToString(1)))
                {
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }


        public void setUseContextOn()
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "useContext", 1, true);
                update();
            }
        }

        public void setUseContextOff()
        {
            if (_registryHandlerODC != null)
            {
                _registryHandlerODC.Write(_regRootKey, "useContext", 0, true);
                update();
            }

        }

        public bool isUseContextOn()
        {
            bool result = false;
            string value = _registryHandlerODC.Read(_regRootKey, "useContext");
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Equals(Convert.ToString(0)))
                {
                    result = false;
                }
                else if (value.Equals(Convert.ToString(1)))
                {
                    result = true;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
