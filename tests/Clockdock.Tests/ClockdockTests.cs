/*
 * Tests the Clockdock plug-in against the AutoCAD host classes: each test drives the palette, the
 * clock bar or its ribbon button, then checks what is shown or the host's RIBBONSTATE variable.
 * RIBBONSTATE and the active document are static and shared, so the ribbon tests set the state
 * they need first and restore any document they swap out. The settings test puts a shell script
 * named rundll32.exe first on PATH and reads back the arguments it recorded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Xunit;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Application;

namespace C_Clockdock.Tests
{
    public class ClockdockTests
    {
        /// <summary>
        /// The host strips the leading "_" and the trailing space, so "_ribbon " sets RIBBONSTATE
        /// to 1 and "_ribbonclose " sets it to 0.
        /// </summary>
        static void SetRibbonState(string command)
        {
            AcadApplication.DocumentManager.MdiActiveDocument.SendStringToExecute(command, false, false, true);
        }

        static RadioButton NewRibbonButton()
        {
            // Reading Handle creates the button's window, and the assertion fails the test here if
            // no window was made.
            RadioButton button = (RadioButton)new Clockbar().Controls["Button_Ribonoff"];
            Assert.NotEqual(IntPtr.Zero, button.Handle);
            return button;
        }

        static void Click(Control control)
        {
            // Control has no public way to raise Click, so the protected OnClick is called by
            // reflection.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ClockdockOpensOnePaletteAndShowsItAgain()
        {
            Dockstart.Clockdock();
            // Single() throws if more than one PaletteSet is open.
            PaletteSet palette = System.Windows.Forms.Application.OpenForms.OfType<PaletteSet>().Single();
            Assert.Equal("Clockdock", palette.Text);
            Assert.Equal(new System.Drawing.Size(120, 25), palette.MinimumSize);
            Assert.IsType<Clockbar>(palette.Controls["Clockbar"]);
            Assert.True(palette.Visible);

            // Hiding the palette and running the command again checks that the same window is
            // shown again rather than a new one opened.
            palette.Visible = false;
            Dockstart.Clockdock();
            Assert.Same(palette, System.Windows.Forms.Application.OpenForms.OfType<PaletteSet>().Single());
            Assert.True(palette.Visible);
            palette.Visible = false;
        }

        [Fact]
        public void ClockShowsWeekdayDateAndTickingTime()
        {
            Clockbar bar = new Clockbar();
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps messages for up to 5 seconds until the Uhr text has changed from "Time".
            while (bar.Controls["Uhr"].Text == "Time" && watch.ElapsedMilliseconds < 5000)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            DateTime now = DateTime.Now;
            string[] lines = bar.Controls["Uhr"].Text.Split('\n');
            Assert.Equal(now.ToString("ddd"), bar.Controls["TagX"].Text);
            Assert.Equal(now.ToString("dd.MM.yy"), lines[0]);
            // The time line must parse and lie 0 to 2 seconds before now: text 10:00:01 read at
            // 10:00:02.5 gives 1.5 seconds and passes.
            Assert.InRange(now - DateTime.Parse(lines[1]), TimeSpan.Zero, TimeSpan.FromSeconds(2));
            bar.Dispose();
        }

        [Fact]
        public void RibbonButtonClosesAndOpensTheRibbon()
        {
            SetRibbonState("_ribbon ");
            RadioButton button = NewRibbonButton();
            Assert.True(button.Checked);

            // Each click is expected to flip RIBBONSTATE and Checked together.
            button.PerformClick();
            Assert.Equal("0", AcadApplication.GetSystemVariable("RIBBONSTATE").ToString());
            Assert.False(button.Checked);

            button.PerformClick();
            Assert.Equal("1", AcadApplication.GetSystemVariable("RIBBONSTATE").ToString());
            Assert.True(button.Checked);
        }

        [Fact]
        public void RibbonButtonStartsUncheckedWhenTheRibbonIsClosedAndStaysSoWithNoDrawingOpen()
        {
            SetRibbonState("_ribbonclose ");
            RadioButton button = NewRibbonButton();
            Assert.False(button.Checked);

            Autodesk.AutoCAD.ApplicationServices.Document document = AcadApplication.DocumentManager.MdiActiveDocument;
            try
            {
                // With no drawing open, the click must change neither value; the finally block
                // puts the document back so later tests can still send commands.
                AcadApplication.DocumentManager.MdiActiveDocument = null;
                button.PerformClick();
                Assert.Equal("0", AcadApplication.GetSystemVariable("RIBBONSTATE").ToString());
                Assert.False(button.Checked);
            }
            finally
            {
                AcadApplication.DocumentManager.MdiActiveDocument = document;
            }
        }

        [Fact]
        public void ClickOnTheTimeOpensDateAndTimeSettings()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string record = Path.Combine(folder, "args");
            string rundll32 = Path.Combine(folder, "rundll32.exe");
            Directory.CreateDirectory(folder);
            // The script writes to args.new and then renames it to args, so the wait loop never
            // reads a half-written file; echo adds the newline the assertion expects.
            File.WriteAllText(rundll32, "#!/bin/sh\necho \"$*\" > " + record + ".new\nmv " + record + ".new " + record + "\n");
            Process.Start("chmod", "+x " + rundll32).WaitForExit();
            Control time = new Clockbar().Controls["Uhr"];
            try
            {
                // PATH entries are separated by ":", and putting the folder first means this
                // rundll32.exe is found before any other.
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                Click(time);
                Stopwatch watch = Stopwatch.StartNew();
                while (!File.Exists(record) && watch.ElapsedMilliseconds < 5000)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("shell32.dll,Control_RunDLL timedate.cpl,,0\n", File.ReadAllText(record));

                // A PATH naming a folder that doesn't exist leaves no rundll32 to find, and the
                // second click must not throw.
                Environment.SetEnvironmentVariable("PATH", Path.Combine(folder, "empty"));
                Click(time);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }
    }
}
