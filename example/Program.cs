using System;
using System.Drawing;
using System.Windows.Forms;
using QUASAREL;

namespace QUASAREL.Example
{
    /// <summary>
    /// Opens one window with each control of the library and a little sample content.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for features such as
        /// the clipboard, drag and drop and the common dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // This is called before any control is created, so the standard controls below draw
            // with visual styles.
            Application.EnableVisualStyles();
            Form form = new Form() { Text = "QUASAREL", ClientSize = new Size(1160, 560), BackColor = Color.WhiteSmoke };

            // Every handler below writes to this one label, so it is created before the controls
            // whose lambdas capture it.
            Label status = new Label() { Location = new Point(20, 530), AutoSize = true, Text = "Drag the dial, click the buttons." };

            AngleLabel angleLabel = new AngleLabel() { Text = "AngleLabel", Font = new Font(form.Font.FontFamily, 11f) };
            angleLabel.Angle = 30;
            angleLabel.Location = new Point(20, 30);

            IntAngle intAngle = new IntAngle() { Location = new Point(160, 20), Size = new Size(90, 90), AngleVisible = true, ReferenceAngleLineVisible = true };
            // The dial drives the label, so the label's text turns with the dial.
            intAngle.AngleChanged += (sender, e) => { angleLabel.Angle = intAngle.Angle; status.Text = "IntAngle: " + intAngle.Angle; };

            ButtonPlus buttonPlus = new ButtonPlus() { Text = "ButtonPlus", Location = new Point(280, 30), Size = new Size(110, 32), TextAlign = ContentAlignment.MiddleCenter };
            int clicks = 0;
            // The pre-increment makes the first click report 1.
            buttonPlus.Click += (sender, e) => { status.Text = "ButtonPlus clicked " + (++clicks) + " time(s)"; };

            ToggleButton toggleButton = new ToggleButton() { Text = "ToggleButton", Location = new Point(410, 30), Size = new Size(110, 32) };
            toggleButton.CheckedChanged += (sender, e) => { status.Text = "ToggleButton checked: " + toggleButton.Checked; };

            WaterRipples waterRipples = new WaterRipples() { Location = new Point(20, 150), Size = new Size(120, 120), Value = 45 };
            WaterRipples waterRipplesSquare = new WaterRipples() { Location = new Point(160, 150), Size = new Size(120, 120), Value = 70, Style = WaterRipplesStyles.Quadrangle };

            // This starts in single mode; the Multiple check box below switches it at run time.
            SingleAccordion accordion = new SingleAccordion() { Location = new Point(420, 100), Size = new Size(200, 270), Multiple = false };
            accordion.Nodes.Add(new SingleAccordionLabelNode() { Text = "SingleAccordion" });
            foreach (string category in new[] { "Fruit", "Vegetables" })
            {
                SingleAccordionCategoryNode categoryNode = new SingleAccordionCategoryNode() { Text = category };
                for (int i = 1; i <= 4; i++)
                {
                    categoryNode.Childrens.Add(new SingleAccordionContentNode() { Text = category + " " + i });
                }
                accordion.Nodes.Add(categoryNode);
            }
            for (int i = 1; i <= 5; i++)
            {
                accordion.Nodes.Add(new SingleAccordionContentNode() { Text = "Item " + i });
            }
            // SelectedNode can be null when nothing is selected, and the handler then shows
            // "none".
            accordion.SelectedNodeChanged += (sender, e) => { status.Text = "SingleAccordion selected: " + (accordion.SelectedNode == null ? "none" : accordion.SelectedNode.Text); };
            CheckBox multiple = new CheckBox() { Text = "Multiple", Location = new Point(420, 72), AutoSize = true };
            multiple.CheckedChanged += (sender, e) => { accordion.Multiple = multiple.Checked; };

            TabControlPlus tabControl = new TabControlPlus() { Location = new Point(650, 72), Size = new Size(230, 230) };
            // One 16 x 16 bitmap is shared by the first tab page and the Cherry item.
            Bitmap icon = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(icon))
            {
                g.FillEllipse(Brushes.SeaGreen, 1, 1, 14, 14);
            }
            for (int i = 1; i <= 6; i++)
            {
                // Only the first page has an icon, so pages with and without one can be compared.
                TabPagePlus page = new TabPagePlus() { Text = "Page " + i, Ico = i == 1 ? icon : null };
                page.Controls.Add(new Label() { Text = "Content of page " + i, Location = new Point(10, 10), AutoSize = true });
                tabControl.TabPages.Add(page);
            }
            tabControl.TabItemCloseClickedAfter += (sender, e) => { status.Text = "TabControlPlus closed " + e.TabPage.Text; };
            ComboBox alignment = new ComboBox() { Location = new Point(650, 40), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(TabControlPlusTabBarAlignments)) };
            // The cast holds because DataSource is the array from Enum.GetValues, so every item is
            // a TabControlPlusTabBarAlignments value.
            alignment.SelectedIndexChanged += (sender, e) => { tabControl.TabBarAlignment = (TabControlPlusTabBarAlignments)alignment.SelectedItem; };

            DropDownListPlusItemCollection fruit = new DropDownListPlusItemCollection();
            foreach (string name in new[] { "Apple", "Banana", "Cherry", "Date", "Elderberry", "Fig", "Grape", "Kiwi", "Lemon", "Mango" })
            {
                // Banana is disabled and only Cherry carries the image, which gives
                // ItemImageVisible something to show.
                fruit.Add(new DropDownListPlusItem() { Text = name, Enabled = name != "Banana", Image = name == "Cherry" ? icon : null });
            }
            DropDownListPlus single = new DropDownListPlus() { Location = new Point(20, 310), Size = new Size(180, 30) };
            single.DropDownButton.DropDownFullArea = true;
            single.ListItemsStyle.ItemImageVisible = true;
            single.ListItemsStyle.MaxHeight = 160;
            single.BindItemsSource(fruit);
            DropDownListPlusItemCollection colours = new DropDownListPlusItemCollection();
            foreach (string name in new[] { "Red", "Green", "Blue", "Cyan" })
            {
                colours.Add(new DropDownListPlusItem() { Text = name });
            }
            DropDownListPlus multi = new DropDownListPlus() { Location = new Point(210, 310), Size = new Size(200, 30), MultiSelect = true };
            multi.ClearButton.Visible = true;
            multi.ContentItemsStyle.ItemClearVisible = true;
            multi.ListItemsStyle.LocateVisible = true;
            multi.BindItemsSource(colours);
            DropDownListPlus empty = new DropDownListPlus() { Location = new Point(20, 360), Size = new Size(180, 30) };
            // An empty collection shows the list with nothing to select.
            empty.BindItemsSource(new DropDownListPlusItemCollection());
            // Both lists share this handler, and the sender tells which list raised it.
            // Array.ConvertAll requires SelectedItems to be an array.
            EventHandler showSelection = (sender, e) => { status.Text = "DropDownListPlus selected: " + string.Join(", ", Array.ConvertAll(((DropDownListPlus)sender).SelectedItems, i => i.Text)); };
            single.SelectedItemsChanged += showSelection;
            multi.SelectedItemsChanged += showSelection;

            Procedure procedure = new Procedure() { Location = new Point(20, 410), Size = new Size(400, 32) };
            foreach (string step in new[] { "Order", "Pay", "Ship", "Receive" })
            {
                procedure.Items.Add(new ProcedureItem() { Text = step, TipText = "Step: " + step });
            }
            // This is set after the loop so the items it indexes already exist.
            procedure.ActiveIndex = 1;

            CommandButton commandButton = new CommandButton() { Location = new Point(440, 410) };
            foreach (string command in new[] { "Day", "Week", "Month" })
            {
                commandButton.Commands.Add(new CommandButtonCommand() { Command = command, Text = command });
            }
            // SelectedCommand turns any command that is not in Commands, or is hidden, into null,
            // so it is set only after the commands are added.
            commandButton.SelectedCommand = commandButton.Commands[0];
            commandButton.Selecting += (sender, e) => { status.Text = "CommandButton selects " + e.SelectCommand.Text; };

            BreadcrumbBar breadcrumbBar = new BreadcrumbBar() { Location = new Point(20, 455), Size = new Size(400, 28) };
            foreach (string part in new[] { "Home", "Documents", "Reports", "2026" })
            {
                breadcrumbBar.Items.Add(new BreadcrumbBarItem() { Text = part });
            }
            breadcrumbBar.ItemOperated += (sender, e) => { status.Text = "BreadcrumbBar selected " + e.Item.Text; };

            MultidropSlide slide = new MultidropSlide() { Location = new Point(440, 455), Size = new Size(280, 90) };
            slide.Items.Add(new MultidropSlideLump() { Title = "Low", SelfValue = 20 });
            slide.Items.Add(new MultidropSlideLump() { Title = "Mid", SelfValue = 45 });
            slide.Items.Add(new MultidropSlideLump() { Title = "Lock", SelfValue = 75, LumpLocked = true });
            // For example, a lump whose SelfValue is 45 shows "45%".
            slide.ValueFormat += (sender, e) => { e.ValueFormat = e.Lump.SelfValue.ToString("0") + "%"; };

            // The outline points are in 96 DPI units and span 0..130 by 0..70, so the outline
            // reaches every edge of the 130 x 70 control. The highlight is centred at (45, 25)
            // with a radius of 30.
            AnomalyButton anomalyButton = new AnomalyButton() { Location = new Point(750, 470), Size = new Size(130, 70), Text = "Anomaly", ShapeItems = "0,35;40,0;130,10;100,70;20,60", FocusGradualLocation = new PointFR(45, 25), FocusGradualRadius = 30 };
            anomalyButton.Click += (sender, e) => { status.Text = "AnomalyButton clicked"; };

            Meter meter = new Meter() { Location = new Point(970, 80), Size = new Size(160, 160), Value = 40 };
            TrackBarPlus horizontalBar = new TrackBarPlus() { Location = new Point(910, 30), Size = new Size(230, 30), Value = 40 };
            TrackBarPlus verticalBar = new TrackBarPlus() { Location = new Point(915, 80), Orientation = TrackBarPlusOrientations.VerticalRight, Size = new Size(30, 160), Value = 40, Style = TrackBarPlusStyles.InnerCircle };
            // Both bars get the same three colour stops at 0, 0.5 and 1, matching the meter below.
            foreach (TrackBarPlus bar in new[] { horizontalBar, verticalBar })
            {
                bar.GradualColors.Add(new TrackBarPlusGradualColor() { Position = 0, Color = Color.SeaGreen });
                bar.GradualColors.Add(new TrackBarPlusGradualColor() { Position = 0.5f, Color = Color.Gold });
                bar.GradualColors.Add(new TrackBarPlusGradualColor() { Position = 1, Color = Color.Tomato });
                // Either bar moves the meter, but the bars do not update each other.
                bar.ValueChanged += (sender, e) => { meter.Value = ((TrackBarPlus)sender).Value; };
            }
            meter.GradualColors.Add(new MeterGradualColor() { Position = 0, Color = Color.SeaGreen });
            meter.GradualColors.Add(new MeterGradualColor() { Position = 0.5f, Color = Color.Gold });
            meter.GradualColors.Add(new MeterGradualColor() { Position = 1, Color = Color.Tomato });

            ImageSlide imageSlide = new ImageSlide() { Location = new Point(910, 260), Size = new Size(230, 150) };
            Image[] pictures = new Image[3];
            Color[] pictureColours = { Color.SteelBlue, Color.SeaGreen, Color.IndianRed };
            for (int i = 0; i < pictures.Length; i++)
            {
                // Each picture is made the same size as the slide, 230 x 150.
                pictures[i] = new Bitmap(230, 150);
                using (Graphics g = Graphics.FromImage(pictures[i]))
                {
                    g.Clear(pictureColours[i]);
                    g.DrawString("Image " + (i + 1), new Font(form.Font.FontFamily, 16f), Brushes.White, 60, 50);
                }
            }
            imageSlide.Images = pictures;

            form.Controls.AddRange(new Control[] { angleLabel, intAngle, buttonPlus, toggleButton, waterRipples, waterRipplesSquare, accordion, multiple, tabControl, alignment, single, multi, empty, procedure, commandButton, breadcrumbBar, slide, anomalyButton, horizontalBar, verticalBar, meter, imageSlide, status });
            // Animation is switched on only after both ripple controls are on the form.
            waterRipples.AnimationEnabled = true;
            waterRipplesSquare.AnimationEnabled = true;

            // This call blocks until the form closes.
            Application.Run(form);
        }
    }
}
