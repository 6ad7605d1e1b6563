using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
  /// <summary>
  /// This abstract class represents the basic methods and variables used by all ribbon controls.
  /// </summary>
  public abstract class AbstractRibbonControlContainerWrapper : IRibbonControlWrapper, IRibbonControlContainerWrapper
  {

    /// <summary>
    /// Stores the string ID to the corresponding control that is wrapped by this instance.
    /// </summary>
    protected string controlId;


    /// <summary>
    /// Flag to determine whether the control is active or not.
    /// </summary>
    protected bool enabled;

    /// <summary>
    /// Flag to determine whether the wrapper has been initialized or not.
    /// </summary>
    protected bool initialized;

    /// <summary>
    /// The outlook explorer window.
    /// </summary>
    protected Microsoft.Office.Interop.Outlook.Explorer explorer;

    /// <summary>
    /// This map contains all ribbon control wrappers that should be hold by
    /// this container.
    /// </summary>
    protected Dictionary<String, IRibbonControlWrapper> ribbonControlWrappers = new Dictionary<String, IRibbonControlWrapper>();

    /// <summary>
    /// Constructor of this class.
    /// </summary>
    /// <param name="id">
    /// The string id corresponding to the control that is wrapped by this instance.
    /// </param>
    public AbstractRibbonControlContainerWrapper(String controlId)
    {
      // Unlike AbstractRibbonControlWrapper, this constructor does not set enabled, so a container
      // starts disabled until enable() is called.
      this.controlId = controlId;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getResponsibility()"/>
    /// </summary>
    /// <returns></returns>
    protected abstract FEATUREIDS getResponsibility();

    /// <summary>
    /// <see cref="IRibbonControlWrapper.enable()"/>
    /// </summary>
    /// <returns></returns>
    public virtual void enable()
    {
      // Changing the flag only takes effect once the ribbon is invalidated and reads isEnabled
      // again.
      this.enabled = true;
      invalidateControl();
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.initialize()"/>
    /// </summary>
    /// <returns></returns>
    public virtual bool initialize()
    {
      initialized = true;
      return true;
    }


    /// <summary>
    /// <see cref="IRibbonControlWrapper.is_initialized()"/>
    /// </summary>
    /// <returns></returns>
    public virtual bool is_initialized()
    {
      return initialized;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.set_control(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    public virtual void set_control(IRibbonControl control) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.set_explorer(Explorer)"/>
    /// </summary>
    /// <param name="explorer"></param>
    public virtual void set_explorer(Microsoft.Office.Interop.Outlook.Explorer explorer)
    {
      this.explorer = explorer;
    }

    public virtual Microsoft.Office.Interop.Outlook.Explorer get_explorer()
    {
      return this.explorer;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.get_text(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    public virtual String get_text(IRibbonControl control)
    {
      return "";
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.isEnabled()"/>
    /// </summary>
    /// <returns></returns>
    public virtual bool isEnabled()
    {
      return enabled;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.disable()"/>
    /// </summary>
    public virtual void disable()
    {
      this.enabled = false;
      invalidateControl();
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getShowImage()"/>
    /// </summary>
    /// <returns></returns>
    public virtual Boolean getShowImage()
    {
      return true;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getShowLabel()"/>
    /// </summary>
    /// <returns></returns>
    public virtual Boolean getShowLabel()
    {
      return true;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getItemCount()"/>
    /// </summary>
    /// <returns></returns>
    public virtual int getItemCount()
    {
      return 0;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getSelectedItemIndex(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    public virtual int getSelectedItemIndex(IRibbonControl control)
    {
      return 0;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getItemID(int)"/>
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public virtual String getItemID(int iIndex)
    {
      return "";
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getItemLabel(int)"/>
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public virtual String getItemLabel(int iIndex)
    {
      return "";
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.isVisible()"/>
    /// </summary>
    /// <returns></returns>
    public virtual Boolean isVisible()
    {
      // Containers are always visible and carry no license check, even though getResponsibility
      // must still be implemented.
      return true;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getSupertip()"/>
    /// </summary>
    /// <returns></returns>
    public virtual String getSupertip()
    {
      return null;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getScreentip()"/>
    /// </summary>
    /// <returns></returns>
    public virtual String getScreentip()
    {
      return null;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getDescription()"/>
    /// </summary>
    /// <returns></returns>
    public virtual String getDescription()
    {
      return null;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getImage()"/>
    /// </summary>
    /// <returns></returns>
    public virtual Bitmap getImage()
    {
      return null;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.dropDownSelect(IRibbonControl,String,int)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <param name="selectedId"></param>
    /// <param name="selectedIndex"></param>
    public virtual void dropDownSelect(IRibbonControl control, String selectedId, int selectedIndex) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.onClick(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    public virtual void onClick(IRibbonControl control) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.onClick(IRibbonControl,Boolean)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <param name="isPressed"></param>
    public virtual void onClick(IRibbonControl control, Boolean isPressed) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.onClickEx(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    public virtual void onClickEx(IRibbonControl control) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.isPressed(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    public virtual bool isPressed(IRibbonControl control)
    {
      return false;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.finished()"/>
    /// </summary>
    public virtual void finished() { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.onChange(IRibbonControl,String)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <param name="text"></param>
    public virtual void onChange(IRibbonControl control, String text) { }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getText(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    public virtual String getText(IRibbonControl control)
    {
      return null;
    }

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getLabel()"/>
    /// </summary>
    /// <returns></returns>
    public abstract String getLabel();

    /// <summary>
    /// Returns the content of this container.
    /// </summary>
    /// <returns></returns>
    public abstract String getContent();

    /// <summary>
    /// <see cref="IRibbonControlWrapper.getRibbonControlWrapper(string)"/>
    /// </summary>
    /// <param name="controlId"></param>
    /// <returns></returns>
    public virtual IRibbonControlWrapper getRibbonControlWrapper(string controlId)
    {
      // A missing id yields null rather than throwing, so callers must check the result.
      IRibbonControlWrapper wrapper = null;
      ribbonControlWrappers.TryGetValue(controlId, out wrapper);
      return wrapper;
    }

    /// <summary>
    /// Invalidates the control wrapped by this instance. The Method call is
    /// delegated to the IRibbonUi object stored in the ThisAddIn Object.
    /// </summary>
    /// <remarks>
    /// This method is thread safe.
    /// </remarks>
    public void invalidateControl()
    {
      IRibbonUI ui = ThisAddIn.getRibbonUI();
      if (ui != null)
      {
        // Only this container's id is invalidated, and each child in ribbonControlWrappers needs
        // its own invalidation.
        ui.InvalidateControl(controlId);
      }

    }
  }
}
