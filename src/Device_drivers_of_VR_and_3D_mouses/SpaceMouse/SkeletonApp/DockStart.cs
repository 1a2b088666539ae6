/*
 * The "Clockdock" command builds one palette set that holds a Clockbar and then shows it. The
 * static field keeps that palette set, so later calls reuse it instead of creating a new one.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;  
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.EditorInput;
using System;

namespace C_Clockdock
{
  public  class Dockstart
    {
        static PaletteSet ps;

        [CommandMethod("Clockdock")]
        static public void Clockdock()
        {
            
            if (ps == null)
            {
                // The fixed Guid identifies the palette set, so AutoCAD can keep its settings
                // across sessions.
                ps = new PaletteSet("Clockdock", new Guid("63B8DB5B-10E4-4924-B8A2-A9CF9158E4F6"));
                ps.Style = PaletteSetStyles.NameEditable | PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton;
                ps.MinimumSize = new System.Drawing.Size(120, 25);
                ps.Add("Clockbar", new Clockbar());

            }                            
           // This line sits outside the null check, so a closed palette reopens on each later
           // call.
           ps.Visible = true;


        }
        
        }    
}
