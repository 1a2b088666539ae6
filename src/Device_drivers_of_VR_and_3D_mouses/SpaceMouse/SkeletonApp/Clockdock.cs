/*
 * Shows the weekday, the date and the time in a small user control, and gives a button that
 * toggles AutoCAD's ribbon. A timer rewrites the two labels on each tick. The button first takes
 * its checked state from the Ribbonstate system variable when its handle is created. On each click
 * it sends the ribbon open or close command to the active document and sets its checked state to
 * match. Clicking the time label opens the Windows date and time control panel.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;  
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Policy;

namespace C_Clockdock
{
    public class Clockbar : System.Windows.Forms.UserControl
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Uhr;
        private System.Windows.Forms.Timer Uhrzeit;
        private System.Windows.Forms.Label TagX;
        private System.Windows.Forms.RadioButton Button_Ribonoff;    

        public Clockbar()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Clockbar));
            this.Uhr = new System.Windows.Forms.Label();
            this.Uhrzeit = new System.Windows.Forms.Timer(this.components);
            this.TagX = new System.Windows.Forms.Label();
            this.Button_Ribonoff = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // Uhr
            this.Uhr.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Uhr.AutoSize = true;
            this.Uhr.BackColor = System.Drawing.Color.Transparent;
            this.Uhr.Font = new System.Drawing.Font("Century Gothic", 11.25F);
            this.Uhr.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.Uhr.Location = new System.Drawing.Point(57, 7);
            this.Uhr.Name = "Uhr";
            this.Uhr.Size = new System.Drawing.Size(40, 23);
            this.Uhr.TabIndex = 0;
            this.Uhr.Text = "Time";
            this.Uhr.UseCompatibleTextRendering = true;
            this.Uhr.Click += new System.EventHandler(this.Kalender);
            // Uhrzeit
            this.Uhrzeit.Enabled = true;
            this.Uhrzeit.Tick += new System.EventHandler(this.Uhrzeit_Tick);
            // TagX
            this.TagX.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.TagX.AutoSize = true;
            this.TagX.BackColor = System.Drawing.Color.Transparent;
            this.TagX.Font = new System.Drawing.Font("Century Gothic", 8.25F);
            this.TagX.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.TagX.Location = new System.Drawing.Point(35, 8);
            this.TagX.Name = "TagX";
            this.TagX.Size = new System.Drawing.Size(24, 18);
            this.TagX.TabIndex = 1;
            this.TagX.Text = "Tag";
            this.TagX.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.TagX.UseCompatibleTextRendering = true;
            // Button_Ribonoff
            this.Button_Ribonoff.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button_Ribonoff.Appearance = System.Windows.Forms.Appearance.Button;
            this.Button_Ribonoff.AutoSize = true;
            this.Button_Ribonoff.BackColor = System.Drawing.Color.Transparent;
            this.Button_Ribonoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Ribonoff.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Ribonoff.Checked = true;
            this.Button_Ribonoff.Font = new System.Drawing.Font("Arial Narrow", 7F);
            this.Button_Ribonoff.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.Button_Ribonoff.Image = ((System.Drawing.Image)(resources.GetObject("Button_Ribonoff.Image")));
            this.Button_Ribonoff.Location = new System.Drawing.Point(111, 9);
            this.Button_Ribonoff.Name = "Button_Ribonoff";
            this.Button_Ribonoff.Size = new System.Drawing.Size(49, 42);
            this.Button_Ribonoff.TabIndex = 2;
            this.Button_Ribonoff.TabStop = true;
            this.Button_Ribonoff.Text = "Ribbon";
            this.Button_Ribonoff.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Ribonoff.UseCompatibleTextRendering = true;
            this.Button_Ribonoff.UseVisualStyleBackColor = false;
            this.Button_Ribonoff.HandleCreated += new System.EventHandler(this.Ribonoff_Start);
            this.Button_Ribonoff.Click += new System.EventHandler(this.Ribonoff_Click);
            // Clockbar
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.Button_Ribonoff);
            this.Controls.Add(this.TagX);
            this.Controls.Add(this.Uhr);
            this.Name = "Clockbar";
            this.Size = new System.Drawing.Size(170, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Uhrzeit_Tick(object sender, EventArgs e)
        {

            // The "ddd" pattern gives the abbreviated weekday name in the current culture.
            TagX.Text = string.Format("{0:ddd}", System.DateTime.Now);
            // The two-digit day, month and year, joined by dots, sit above the long time string on
            // a second line.
            Uhr.Text = string.Format("{0:dd}.{0:MM}.{0:yy}", System.DateTime.Now) + "\n" + System.DateTime.Now.ToLongTimeString();
        }

        private void Ribonoff_Start(object sender, System.EventArgs e)
        {
            
            object value = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("Ribbonstate");

            if (value.ToString() == "1")
            {                          
                 Button_Ribonoff.Checked = true;                
            }

            else
            {
                 Button_Ribonoff.Checked = false;
            }
        }

        private void Ribonoff_Click(object sender, System.EventArgs e)
        {       
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                
                if (doc == null)
                {
                    // With no active document no command can be sent, so the button is set back
                    // from the system variable and does not keep the state the click gave it.
                    Ribonoff_Start(sender, e);
                    return;
                }

                object value = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("Ribbonstate");

                if (value.ToString() == "1")
                {
                    // The trailing space ends the command the same way Enter would; the button's
                    // state is set at once and does not wait for the command to run.
                    doc.SendStringToExecute("_ribbonclose ", false, false, true);
                    Button_Ribonoff.Checked = false;                
                }
                else
                {
                    doc.SendStringToExecute("_ribbon ", false, false, true);
                    Button_Ribonoff.Checked = true;
                }
        }

        private void Kalender(object sender, System.EventArgs e)
        {
            try
            {
                // Any failure to start the applet is caught and ignored, so the click has no
                // effect.
                ProcessStartInfo proc = new ProcessStartInfo("rundll32.exe", "shell32.dll,Control_RunDLL timedate.cpl,,0");             
                Process.Start(proc);
            }
            catch { }
        }
    }
}
