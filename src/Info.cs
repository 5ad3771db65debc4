/*
 * Builds a fixed-size About dialog in code. It shows the executing assembly's product name and
 * version, and its OK button closes the dialog.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CO2Sig_Service_Tool
{
	// Fenster "Über": Produktname und Version aus der Assembly
	public class Info : Form
	{
		// ===========================================================================================================
		public Info()
		{
			var assembly = Assembly.GetExecutingAssembly();
			// Precondition: the assembly carries an AssemblyProductAttribute. Without one, produkt
			// is null and the constructor throws at produkt.Product.
			var produkt = (AssemblyProductAttribute)assembly.GetCustomAttribute(typeof(AssemblyProductAttribute));

			Text = "Über";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);

			var labelProdukt = new Label();
			labelProdukt.AutoSize = true;
			labelProdukt.Location = new Point(20, 20);
			labelProdukt.Font = new Font(Font, FontStyle.Bold);
			labelProdukt.Text = produkt.Product;
			Controls.Add(labelProdukt);

			var labelVersion = new Label();
			labelVersion.AutoSize = true;
			labelVersion.Location = new Point(20, 50);
			labelVersion.Text = "Version " + assembly.GetName().Version;
			Controls.Add(labelVersion);

			var butOk = new Button();
			butOk.Text = "OK";
			butOk.Location = new Point(230, 72);
			butOk.Click += (sender, e) => Close();
			Controls.Add(butOk);
		}
	}
}
