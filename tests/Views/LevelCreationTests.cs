/*
 * Tests drive FrmBaseLevelCreation and the other creation dialogs from outside, reading and
 * clicking their private controls through reflection. Names are added by clicking "+" while a
 * timer fills in the modal DlgText. Points arrive as an exchange file written into the temp
 * folder, and Pump keeps the message loop running until the form reacts. Each test shares the
 * settings file, the quieted viewer and any forms still open, all of which Dispose tears down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PCResources;
using PCViews;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Statistic;
using Tests.Common;
using Xunit;

namespace Tests.Views
{
    // The level-names queue: names come in through DlgText, picks come in through the exchange file
    // and the listener, each pick spends the first name.
    public class LevelCreationTests : IDisposable
    {
        static readonly string LseFile = Path.Combine(Path.GetTempPath(), "oblera4cad.lse");
        readonly SettingsFile settings = new SettingsFile(null);
        readonly FrmBaseLevelCreation form = new FrmBaseLevelCreation();

        // Sound off: under Mono with no sound card a played sound keeps a thread busy for good.
        public LevelCreationTests()
        {
            Tests.Plugin.Viewer.Quiet();
        }

        public void Dispose()
        {
            // ToList copies the collection first, because disposing a form removes it from
            // Application.OpenForms while it is being enumerated. This also clears popups or a
            // DlgText left open by a failed test.
            foreach (var f in Application.OpenForms.OfType<Form>().ToList()) f.Dispose();
            form.Dispose();
            Tests.Plugin.Viewer.Reset();
            settings.Dispose();
        }

        /// <summary>
        /// GetField with NonPublic does not return private fields declared on a base class, so pass
        /// the declaring type when the object is a subclass such as FailingLevels. An unknown name
        /// makes GetField return null and the call throw.
        /// </summary>
        internal static T Field<T>(object o, string name, Type type = null) =>
            (T)(type ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// done() is checked once more after the loop, so a condition that becomes true right at
        /// the timeout still passes.
        /// </summary>
        internal static bool Pump(Func<bool> done, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            // DoEvents lets the form handle its file notifications and timers while this thread
            // polls every 20 ms.
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            return done();
        }

        // "+" opens DlgText modally; a timer types the name and presses OK inside its modal loop.
        void AddName(string name)
        {
            // A WinForms timer ticks on the UI thread, so its ticks are still dispatched inside
            // DlgText's modal loop while PerformClick below is blocked.
            using (var t = new System.Windows.Forms.Timer { Interval = 50 })
            {
                t.Tick += (s, e) =>
                {
                    var d = Application.OpenForms.OfType<DlgText>().FirstOrDefault();
                    // Early ticks can come before the dialog is open; the timer simply tries again
                    // 50 ms later.
                    if (d == null) return;
                    // The timer is stopped before clicking OK so that no second tick types into a
                    // later dialog.
                    t.Stop();
                    Field<TextBox>(d, "tbName").Text = name;
                    Field<Button>(d, "btnOK").PerformClick();
                };
                t.Start();
                Field<Button>(form, "btnAddLevel", typeof(FrmBaseLevelCreation)).PerformClick();
            }
        }

        // ObleRa writes a picked point into the exchange file in the temp folder.
        static void Pick(string point)
        {
            // The point is written to a .part file and then moved into place, so the form never
            // reads a half-written file. File.Move throws if the target exists, which is why the
            // old file is deleted first.
            var tmp = LseFile + ".part";
            File.WriteAllText(tmp, "<LSE version=\"4.0\"><Elements><Element type=\"point\" uuid=\"p\"><Geometry><Shape>" +
                "<Point3d>" + point + "</Point3d></Shape></Geometry></Element></Elements></LSE>");
            File.Delete(LseFile);
            File.Move(tmp, LseFile);
        }

        string[] Levels() => Field<ListBox>(form, "lbLevels", typeof(FrmBaseLevelCreation)).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        string Prompt() => Field<TextBox>(form, "tbCommandString", typeof(FrmBaseLevelCreation)).Text;
        string Log() => Field<RichTextBox>(form, "rtbCommands", typeof(FrmBaseLevelCreation)).Text;

        [Fact]
        public void EachPickSpendsTheFirstNameAndTheLastClosesTheDialog()
        {
            form.Show();
            Assert.NotNull(Field<PictureBox>(form, "pbPreview", typeof(FrmBaseLevelCreation)).Image);
            AddName("Level 1");
            AddName("Level 2");
            // The empty name is not added to the list, as the next assertion shows.
            AddName("");
            Assert.Equal(new[] { "Level 1", "Level 2" }, Levels());
            Assert.Equal(Resx.GetString("LEVEL.PC_SELECT_POINT") + " Level 1", Prompt());
            // The count is read before the pick so that the increment of one can be checked.
            var counted = StatisticsHelper.Statistics().Elements.Levels.count;

            Pick("1 2 3");
            Assert.True(Pump(() => Levels().Length == 1), "the pick did not reach the dialog");
            Assert.Equal("Level 2", Levels()[0]);
            Assert.Contains("Level 1 " + Resx.GetString("LEVEL.SUCCESS"), Log());
            Assert.Equal(Resx.GetString("LEVEL.PC_SELECT_POINT") + " Level 2", Prompt());
            Assert.Equal(counted + 1, StatisticsHelper.Statistics().Elements.Levels.count);

            Pick("4 5 6");
            // The second pick spends "Level 2", the last name, which makes the form close and
            // dispose itself.
            Assert.True(Pump(() => form.IsDisposed), "the last name did not close the dialog");
        }

        [Fact]
        public void PickWithoutNamesShowsTheErrorPopupThatClosesItself()
        {
            var tick = General.CLOSE_TIMER_TICK;
            // CLOSE_TIMER_TICK is a static value, so it is shortened to 300 so that the popup
            // closes within the 3000 ms pump. It is restored in finally.
            General.CLOSE_TIMER_TICK = 300;
            try
            {
                form.Show();
                Pick("1 2 3");
                Assert.True(Pump(() => Application.OpenForms.OfType<DlgPopup>().Any()), "no popup");
                var popup = Application.OpenForms.OfType<DlgPopup>().Single();
                Assert.Equal(Resx.GetString("LEVEL.INPUT_ERROR"), Field<Label>(popup, "lbMessage").Text);
                // With no name there was nothing to create, so the log stays empty.
                Assert.Equal("", Log());
                Assert.True(Pump(() => popup.IsDisposed, 3000), "the popup did not close itself");
                Assert.False(form.IsDisposed);
            }
            finally
            {
                General.CLOSE_TIMER_TICK = tick;
            }
        }

        class FailingLevels : FrmBaseLevelCreation
        {
            /// <summary>
            /// Forces every creation to fail without touching a real drawing.
            /// </summary>
            protected override bool CreateLevels(string point, string name) => false;
        }

        // A level that can't be created keeps its name first for the next pick, and is not counted.
        [Fact]
        public void FailedLevelKeepsItsName()
        {
            using (var failing = new FailingLevels())
            {
                // The form is never shown here; the name goes straight into the list.
                Field<ListBox>(failing, "lbLevels", typeof(FrmBaseLevelCreation)).Items.Add("Level 1");
                var counted = StatisticsHelper.Statistics().Elements.Levels.count;
                // The handler is called directly with a point and null, bypassing the exchange
                // file and the listener.
                typeof(FrmBaseLevelCreation).GetMethod("ObleRaListener_OnPointPicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(failing, new object[] { "1 2 3", null });
                Assert.Equal("Level 1", Field<ListBox>(failing, "lbLevels", typeof(FrmBaseLevelCreation)).Items[0]);
                Assert.Contains("Level 1 " + Resx.GetString("LEVEL.FAIL"), Field<RichTextBox>(failing, "rtbCommands", typeof(FrmBaseLevelCreation)).Text);
                Assert.Equal(counted, StatisticsHelper.Statistics().Elements.Levels.count);
            }
        }

        // The marker and model-line dialogs read their previews from Resources/img beside the assembly.
        [Fact]
        public void PreviewImagesAreReadBesideTheAssembly()
        {
            foreach (Form f in new Form[] { new FrmBaseMarkerCreation(), new FrmBaseModelLinesCreation() })
            {
                using (f)
                {
                    f.Show();
                    // No type is passed, so Field looks in each form's own runtime type.
                    Assert.NotNull(Field<PictureBox>(f, "pbPreview").Image);
                    f.Close();
                }
            }
        }
    }
}
