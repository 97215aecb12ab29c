/*
 * Holds one shared, case-insensitive table that maps image names to Image objects, filled once
 * when the type is first used. The static field initializer calls LoadImageDefinitions, which
 * registers a built-in image and its "White" variant for each name through AddImageDefinition and
 * then calls the configuration step. FromName is the only read path: GetImageNames lists the keys
 * for pickers, and each static property looks up its own name at the moment it is read. Because
 * AddImageDefinition replaces an existing key, a later registration wins, and the properties
 * return the replacement from then on.
 */
namespace Telvimex.DMCore.CUI
{

	using Telvimex.DMCore.CUI.Configuration;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;


	/// <summary>
	/// The default images.
	/// </summary>
	public struct CUIImage
	{

		/// <summary>
		/// The initializer runs once, during type initialization, before any static member of
		/// CUIImage is used. LoadImageDefinitions both assigns this field itself and returns it, so
		/// the value stored here is the same dictionary it filled. If a resource lookup or the
		/// configuration step throws, type initialization fails, and in .NET every later use of
		/// CUIImage then throws TypeInitializationException.
		/// </summary>
		private static IDictionary<string, Image> fImageDefinitions = LoadImageDefinitions();

		/// <summary>
		/// Builds the table in a fixed order: built-in pairs first, the configuration step last.
		/// The order matters because AddImageDefinition overwrites on a duplicate name, so whatever
		/// is registered later wins for that name.
		/// </summary>
		private static IDictionary<string, Image> LoadImageDefinitions()
		{
			// Must be assigned before the first AddImageDefinition call below, because that method
			// reads and writes this field directly and the field is still null until this line
			// runs. OrdinalIgnoreCase makes every later lookup case-insensitive, so "add", "ADD"
			// and "Add" all reach the same entry, and registering "addwhite" would replace
			// "AddWhite".
			fImageDefinitions = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

			// Each entry stores the Image reference that the CUIResources property returns at this
			// moment. FromName later hands out that same stored reference, so all callers share
			// one instance per name. Below, each plain name is followed by its "White" variant.
			// Each key is the same string that the static property of that name passes to
			// FromName.
			AddImageDefinition("Add", CUIResources.Add);
			AddImageDefinition("AddWhite", CUIResources.AddWhite);

			AddImageDefinition("Alarm", CUIResources.Alarm);
			AddImageDefinition("AlarmWhite", CUIResources.AlarmWhite);

			AddImageDefinition("Back", CUIResources.Back);
			AddImageDefinition("BackWhite", CUIResources.BackWhite);

			AddImageDefinition("Cancel", CUIResources.Cancel);
			AddImageDefinition("CancelWhite", CUIResources.CancelWhite);

			AddImageDefinition("ColumnLeft", CUIResources.ColumnLeft);
			AddImageDefinition("ColumnLeftWhite", CUIResources.ColumnLeftWhite);

			AddImageDefinition("ColumnRight", CUIResources.ColumnRight);
			AddImageDefinition("ColumnRightWhite", CUIResources.ColumnRightWhite);

			AddImageDefinition("Delete", CUIResources.Delete);
			AddImageDefinition("DeleteWhite", CUIResources.DeleteWhite);


			AddImageDefinition("Detail", CUIResources.Detail);
			AddImageDefinition("DetailWhite", CUIResources.DetailWhite);

			AddImageDefinition("Edit", CUIResources.Edit);
			AddImageDefinition("EditWhite", CUIResources.EditWhite);

			AddImageDefinition("Enter", CUIResources.Enter);
			AddImageDefinition("EnterWhite", CUIResources.EnterWhite);

			AddImageDefinition("Exit", CUIResources.Exit);
			AddImageDefinition("ExitWhite", CUIResources.ExitWhite);

			AddImageDefinition("Export", CUIResources.Export);
			AddImageDefinition("ExportWhite", CUIResources.ExportWhite);

			AddImageDefinition("Filter", CUIResources.Filter);
			AddImageDefinition("FilterWhite", CUIResources.FilterWhite);

			AddImageDefinition("Find", CUIResources.Find);
			AddImageDefinition("FindWhite", CUIResources.FindWhite);


			AddImageDefinition("Forward", CUIResources.Forward);
			AddImageDefinition("ForwardWhite", CUIResources.ForwardWhite);

			AddImageDefinition("Help", CUIResources.Help);
			AddImageDefinition("HelpWhite", CUIResources.HelpWhite);

			AddImageDefinition("Home", CUIResources.Home);
			AddImageDefinition("HomeWhite", CUIResources.HomeWhite);

			AddImageDefinition("Import", CUIResources.Import);
			AddImageDefinition("ImportWhite", CUIResources.ImportWhite);

			AddImageDefinition("Info", CUIResources.Info);
			AddImageDefinition("InfoWhite", CUIResources.InfoWhite);

			AddImageDefinition("LineDown", CUIResources.LineDown);
			AddImageDefinition("LineDownWhite", CUIResources.LineDownWhite);

			AddImageDefinition("LineUp", CUIResources.LineUp);
			AddImageDefinition("LineUpWhite", CUIResources.LineUpWhite);

			AddImageDefinition("Lock", CUIResources.Lock);
			AddImageDefinition("LockWhite", CUIResources.LockWhite);

			// "Lock2" and "Lock2White" are keys of their own, separate from "Lock" and
			// "LockWhite". Lookup matches whole names only, so one never falls back to the other.
			AddImageDefinition("Lock2", CUIResources.Lock2);
			AddImageDefinition("Lock2White", CUIResources.Lock2White);

			AddImageDefinition("Maintenance", CUIResources.Maintenance);
			AddImageDefinition("MaintenanceWhite", CUIResources.MaintenanceWhite);

			AddImageDefinition("Memopad", CUIResources.Memopad);
			AddImageDefinition("MemopadWhite", CUIResources.MemopadWhite);

			AddImageDefinition("New", CUIResources.New);
			AddImageDefinition("NewWhite", CUIResources.NewWhite);

			AddImageDefinition("No", CUIResources.No);
			AddImageDefinition("NoWhite", CUIResources.NoWhite);

			AddImageDefinition("Ok", CUIResources.Ok);
			// The key is "OkWhite", the string the OkWhite property passes to FromName. The
			// spelling of the resource member it reads from has no effect on lookup.
			AddImageDefinition("OkWhite", CUIResources.OKWhite);


			AddImageDefinition("OnOff", CUIResources.OnOff);
			AddImageDefinition("OnOffWhite", CUIResources.OnOffWhite);


			AddImageDefinition("Open", CUIResources.Open);
			AddImageDefinition("OpenWhite", CUIResources.OpenWhite);

			AddImageDefinition("OperationEnd", CUIResources.OperationEnd);
			AddImageDefinition("OperationEndWhite", CUIResources.OperationEndWhite);

			AddImageDefinition("OperationPause", CUIResources.OperationPause);
			AddImageDefinition("OperationPauseWhite", CUIResources.OperationPauseWhite);

			AddImageDefinition("OperationStart", CUIResources.OperationStart);
			AddImageDefinition("OperationStartWhite", CUIResources.OperationStartWhite);

			AddImageDefinition("Overview", CUIResources.Overview);
			AddImageDefinition("OverviewWhite", CUIResources.OverviewWhite);

			AddImageDefinition("PageDown", CUIResources.PageDown);
			AddImageDefinition("PageDownWhite", CUIResources.PageDownWhite);

			AddImageDefinition("PageUp", CUIResources.PageUp);
			AddImageDefinition("PageUpWhite", CUIResources.PageUpWhite);

			AddImageDefinition("Print", CUIResources.Print);
			AddImageDefinition("PrintWhite", CUIResources.PrintWhite);

			AddImageDefinition("Refresh", CUIResources.Refresh);
			AddImageDefinition("RefreshWhite", CUIResources.RefreshWhite);

			AddImageDefinition("Reopen", CUIResources.Reopen);
			AddImageDefinition("ReopenWhite", CUIResources.ReopenWhite);

			AddImageDefinition("Save", CUIResources.Save);
			AddImageDefinition("SaveWhite", CUIResources.SaveWhite);

			AddImageDefinition("Standby", CUIResources.Standby);
			AddImageDefinition("StandbyWhite", CUIResources.StandbyWhite);

			AddImageDefinition("Start", CUIResources.Start);
			AddImageDefinition("StartWhite", CUIResources.StartWhite);

			AddImageDefinition("Stop", CUIResources.Stop);
			AddImageDefinition("StopWhite", CUIResources.StopWhite);


			AddImageDefinition("ToBottom", CUIResources.ToBottom);
			AddImageDefinition("ToBottomWhite", CUIResources.ToBottomWhite);

			AddImageDefinition("ToLeft", CUIResources.ToLeft);
			AddImageDefinition("ToLeftWhite", CUIResources.ToLeftWhite);

			AddImageDefinition("ToRight", CUIResources.ToRight);
			AddImageDefinition("ToRightWhite", CUIResources.ToRightWhite);

			AddImageDefinition("ToTop", CUIResources.ToTop);
			AddImageDefinition("ToTopWhite", CUIResources.ToTopWhite);

			// Registration order affects neither lookups nor GetImageNames, which sorts the keys.
			// Registering WebSupport before Undo therefore changes nothing a caller can see.
			AddImageDefinition("WebSupport", CUIResources.WebSupport);
			AddImageDefinition("WebSupportWhite", CUIResources.WebSupportWhite);

			AddImageDefinition("Undo", CUIResources.Undo);
			AddImageDefinition("UndoWhite", CUIResources.UndoWhite);

			AddImageDefinition("Yes", CUIResources.Yes);
			// Last built-in pair. The configuration step after it runs later, so any name it
			// passes to AddImageDefinition that matches a built-in key, such as "Yes", replaces
			// the built-in image instead of raising a duplicate-key error.
			AddImageDefinition("YesWhite", CUIResources.YesWhite);

			// Add images defined by the Configuration-section
			CUIConfiguration.AddImageDefinitions();

			// Returned to the field initializer, which stores this same dictionary. By now it
			// holds the built-in pairs plus whatever the configuration step registered.
			return fImageDefinitions;
		}


		/// <summary>
		/// Adds the image definition.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="image">The image.</param>
		public static void AddImageDefinition(string name, Image image)
		{
			// The check comes first because Dictionary.Add throws ArgumentException on an existing
			// key. With it, a repeated name, compared case-insensitively, silently replaces the
			// stored image. For example, AddImageDefinition("save", img) after the built-in "Save"
			// leaves one entry whose value is img. A null name makes ContainsKey throw
			// ArgumentNullException. A null image is stored as is.
			if (fImageDefinitions.ContainsKey(name))
			{
				// Only the value is overwritten. The dictionary keeps the key spelling that was
				// registered first, so GetImageNames still lists "Save" after the example above.
				fImageDefinitions[name] = image;
				return;
			}

			// A name not yet present becomes a new key and therefore appears in the next
			// GetImageNames result.
			fImageDefinitions.Add(name, image);
		}


		/// <summary>
		/// Gets the image names.
		/// </summary>
		/// <returns></returns>
		public static string[] GetImageNames()
		{
			// Copies the keys into a new list, so the sort and insert below never touch the shared
			// dictionary.
			List<string> imageNames = new List<string>(fImageDefinitions.Keys);
			// List.Sort with no comparer uses the default string comparer, which is
			// culture-sensitive. The result is alphabetical under the current culture, not in
			// registration order.
			imageNames.Sort();

			// "None" is inserted after sorting, so it always comes first wherever it would fall
			// alphabetically. For example, keys Yes, Add and Back give None, Add, Back, Yes. The
			// built-in table has no "None" key, so choosing it and passing it to FromName yields
			// null, meaning no image.
			imageNames.Insert(0, "None");

			// A new array is built on each call, so callers may change it without affecting the
			// table or later results.
			return imageNames.ToArray();
		}


		/// <summary>
		/// Gets the icon with the requested name. If the name is unknown no icon will returned.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>The matching icon or null.</returns>
		public static Image FromName(string name)
		{
			// Stays null for every miss, so an unknown name never throws.
			Image image = null;
			// Null or empty is tested first because Dictionary.ContainsKey(null) throws
			// ArgumentNullException; with the test, both null and "" just give null. The comparer
			// ignores case, so FromName("find") returns the Find image.
			if (!string.IsNullOrEmpty(name) && fImageDefinitions.ContainsKey(name))
			{
				// Returns the stored reference itself, the same instance every caller of this name
				// receives.
				image = fImageDefinitions[name];
			}

			// Null can mean an empty name, an unknown name or an image that was registered as
			// null. Callers cannot tell these cases apart.
			return image;
		}

		/// <summary>
		/// Add.
		/// </summary>
		public static Image Add { get { return FromName("Add"); } }


		/// <summary>
		/// AddWhite.
		/// </summary>
		public static Image AddWhite { get { return FromName("AddWhite"); } }


		/// <summary>
		/// Alarm
		/// </summary>
		public static Image Alarm { get { return FromName("Alarm"); } }


		/// <summary>
		/// AlarmWhite
		/// </summary>
		public static Image AlarmWhite { get { return FromName("AlarmWhite"); } }


		/// <summary>
		/// Back
		/// </summary>
		public static Image Back { get { return FromName("Back"); } }

		/// <summary>
		/// BackWhite
		/// </summary>
		public static Image BackWhite { get { return FromName("BackWhite"); } }


		/// <summary>
		/// Cancel
		/// </summary>
		public static Image Cancel { get { return FromName("Cancel"); } }


		/// <summary>
		/// CancelWhite
		/// </summary>
		public static Image CancelWhite { get { return FromName("CancelWhite"); } }


		/// <summary>
		/// ColumnLeft
		/// </summary>
		public static Image ColumnLeft { get { return FromName("ColumnLeft"); } }


		/// <summary>
		/// ColumnLeftWhite
		/// </summary>
		public static Image ColumnLeftWhite { get { return FromName("ColumnLeftWhite"); } }


		/// <summary>
		/// ColumnRight
		/// </summary>
		public static Image ColumnRight { get { return FromName("ColumnRight"); } }


		/// <summary>
		/// ColumnRightWhite.
		/// </summary>
		public static Image ColumnRightWhite { get { return FromName("ColumnRightWhite"); } }


		/// <summary>
		/// Delete.
		/// </summary>
		public static Image Delete { get { return FromName("Delete"); } }


		/// <summary>
		/// DeleteWhite.
		/// </summary>
		public static Image DeleteWhite { get { return FromName("DeleteWhite"); } }


		/// <summary>
		/// Detail.
		/// </summary>
		public static Image Detail { get { return FromName("Detail"); } }


		/// <summary>
		/// DetailWhite.
		/// </summary>
		public static Image DetailWhite { get { return FromName("DetailWhite"); } }


		/// <summary>
		/// Edit.
		/// </summary>
		public static Image Edit { get { return FromName("Edit"); } }


		/// <summary>
		/// EditWhite.
		/// </summary>
		public static Image EditWhite { get { return FromName("EditWhite"); } }


		/// <summary>
		/// Enter.
		/// </summary>
		public static Image Enter { get { return FromName("Enter"); } }


		/// <summary>
		/// EnterWhite.
		/// </summary>
		public static Image EnterWhite { get { return FromName("EnterWhite"); } }


		/// <summary>
		/// Exit.
		/// </summary>
		public static Image Exit { get { return FromName("Exit"); } }


		/// <summary>
		/// ExitWhite.
		/// </summary>
		public static Image ExitWhite { get { return FromName("ExitWhite"); } }


		/// <summary>
		/// Export.
		/// </summary>
		public static Image Export { get { return FromName("Export"); } }


		/// <summary>
		/// ExportWhite.
		/// </summary>
		public static Image ExportWhite { get { return FromName("ExportWhite"); } }


		/// <summary>
		/// Filter.
		/// </summary>
		public static Image Filter { get { return FromName("Filter"); } }


		/// <summary>
		/// FilterWhite.
		/// </summary>
		public static Image FilterWhite { get { return FromName("FilterWhite"); } }


		/// <summary>
		/// Find.
		/// </summary>
		public static Image Find { get { return FromName("Find"); } }


		/// <summary>
		/// FindWhite.
		/// </summary>
		public static Image FindWhite { get { return FromName("FindWhite"); } }


		/// <summary>
		/// Forward.
		/// </summary>
		public static Image Forward { get { return FromName("Forward"); } }


		/// <summary>
		/// ForwardWhite.
		/// </summary>
		public static Image ForwardWhite { get { return FromName("ForwardWhite"); } }


		/// <summary>
		/// Help.
		/// </summary>
		public static Image Help { get { return FromName("Help"); } }


		/// <summary>
		/// HelpWhite.
		/// </summary>
		public static Image HelpWhite { get { return FromName("HelpWhite"); } }


		/// <summary>
		/// Home.
		/// </summary>
		public static Image Home { get { return FromName("Home"); } }


		/// <summary>
		/// HomeWhite.
		/// </summary>
		public static Image HomeWhite { get { return FromName("HomeWhite"); } }


		/// <summary>
		/// Import.
		/// </summary>
		public static Image Import { get { return FromName("Import"); } }


		/// <summary>
		/// ImportWhite.
		/// </summary>
		public static Image ImportWhite { get { return FromName("ImportWhite"); } }


		/// <summary>
		/// Info.
		/// </summary>
		public static Image Info { get { return FromName("Info"); } }


		/// <summary>
		/// InfoWhite.
		/// </summary>
		public static Image InfoWhite { get { return FromName("InfoWhite"); } }


		/// <summary>
		/// LineDown.
		/// </summary>
		public static Image LineDown { get { return FromName("LineDown"); } }


		/// <summary>
		/// LineDownWhite.
		/// </summary>
		public static Image LineDownWhite { get { return FromName("LineDownWhite"); } }


		/// <summary>
		/// LineUp.
		/// </summary>
		public static Image LineUp { get { return FromName("LineUp"); } }


		/// <summary>
		/// LineUpWhite.
		/// </summary>
		public static Image LineUpWhite { get { return FromName("LineUpWhite"); } }


		/// <summary>
		/// Lock.
		/// </summary>
		public static Image Lock { get { return FromName("Lock"); } }


		/// <summary>
		/// LockWhite.
		/// </summary>
		public static Image LockWhite { get { return FromName("LockWhite"); } }


		/// <summary>
		/// Lock2.
		/// </summary>
		public static Image Lock2 { get { return FromName("Lock2"); } }


		/// <summary>
		/// Lock2White.
		/// </summary>
		public static Image Lock2White { get { return FromName("Lock2White"); } }


		/// <summary>
		/// Maintenance.
		/// </summary>
		public static Image Maintenance { get { return FromName("Maintenance"); } }


		/// <summary>
		/// MaintenanceWhite.
		/// </summary>
		public static Image MaintenanceWhite { get { return FromName("MaintenanceWhite"); } }


		/// <summary>
		/// Memopad.
		/// </summary>
		public static Image Memopad { get { return FromName("Memopad"); } }


		/// <summary>
		/// MemopadWhite.
		/// </summary>
		public static Image MemopadWhite { get { return FromName("MemopadWhite"); } }


		/// <summary>
		/// New.
		/// </summary>
		public static Image New { get { return FromName("New"); } }


		/// <summary>
		/// NewWhite.
		/// </summary>
		public static Image NewWhite { get { return FromName("NewWhite"); } }


		/// <summary>
		/// No.
		/// </summary>
		public static Image No { get { return FromName("No"); } }


		/// <summary>
		/// NoWhite.
		/// </summary>
		public static Image NoWhite { get { return FromName("NoWhite"); } }


		/// <summary>
		/// Ok.
		/// </summary>
		public static Image Ok { get { return FromName("Ok"); } }


		/// <summary>
		/// OkWhite.
		/// </summary>
		public static Image OkWhite { get { return FromName("OkWhite"); } }


		/// <summary>
		/// OnOff.
		/// </summary>
		public static Image OnOff { get { return FromName("OnOff"); } }


		/// <summary>
		/// OnOffWhite.
		/// </summary>
		public static Image OnOffWhite { get { return FromName("OnOffWhite"); } }


		/// <summary>
		/// Open.
		/// </summary>
		public static Image Open { get { return FromName("Open"); } }


		/// <summary>
		/// OpenWhite.
		/// </summary>
		public static Image OpenWhite { get { return FromName("OpenWhite"); } }


		/// <summary>
		/// OperationEnd.
		/// </summary>
		public static Image OperationEnd { get { return FromName("OperationEnd"); } }


		/// <summary>
		/// OperationEndWhite.
		/// </summary>
		public static Image OperationEndWhite { get { return FromName("OperationEndWhite"); } }


		/// <summary>
		/// OperationPause.
		/// </summary>
		public static Image OperationPause { get { return FromName("OperationPause"); } }


		/// <summary>
		/// OperationPauseWhite.
		/// </summary>
		public static Image OperationPauseWhite { get { return FromName("OperationPauseWhite"); } }


		/// <summary>
		/// OperationStart.
		/// </summary>
		public static Image OperationStart { get { return FromName("OperationStart"); } }


		/// <summary>
		/// OperationStartWhite.
		/// </summary>
		public static Image OperationStartWhite { get { return FromName("OperationStartWhite"); } }


		/// <summary>
		/// Overview.
		/// </summary>
		public static Image Overview { get { return FromName("Overview"); } }


		/// <summary>
		/// OverviewWhite.
		/// </summary>
		public static Image OverviewWhite { get { return FromName("OverviewWhite"); } }


		/// <summary>
		/// PageDown.
		/// </summary>
		public static Image PageDown { get { return FromName("PageDown"); } }


		/// <summary>
		/// PageDownWhite.
		/// </summary>
		public static Image PageDownWhite { get { return FromName("PageDownWhite"); } }


		/// <summary>
		/// PageUp.
		/// </summary>
		public static Image PageUp { get { return FromName("PageUp"); } }


		/// <summary>
		/// PageUpWhite.
		/// </summary>
		public static Image PageUpWhite { get { return FromName("PageUpWhite"); } }


		/// <summary>
		/// Print.
		/// </summary>
		public static Image Print { get { return FromName("Print"); } }


		/// <summary>
		/// PrintWhite.
		/// </summary>
		public static Image PrintWhite { get { return FromName("PrintWhite"); } }


		/// <summary>
		/// Refresh.
		/// </summary>
		public static Image Refresh { get { return FromName("Refresh"); } }


		/// <summary>
		/// RefreshWhite.
		/// </summary>
		public static Image RefreshWhite { get { return FromName("RefreshWhite"); } }


		/// <summary>
		/// Reopen.
		/// </summary>
		public static Image Reopen { get { return FromName("Reopen"); } }


		/// <summary>
		/// ReopenWhite.
		/// </summary>
		public static Image ReopenWhite { get { return FromName("ReopenWhite"); } }


		/// <summary>
		/// Save.
		/// </summary>
		public static Image Save { get { return FromName("Save"); } }


		/// <summary>
		/// SaveWhite.
		/// </summary>
		public static Image SaveWhite { get { return FromName("SaveWhite"); } }


		/// <summary>
		/// Standby.
		/// </summary>
		public static Image Standby { get { return FromName("Standby"); } }

		/// <summary>
		/// StandbyWhite.
		/// </summary>
		public static Image StandbyWhite { get { return FromName("StandbyWhite"); } }


		/// <summary>
		/// Start.
		/// </summary>
		public static Image Start { get { return FromName("Start"); } }


		/// <summary>
		/// StartWhite.
		/// </summary>
		public static Image StartWhite { get { return FromName("StartWhite"); } }


		/// <summary>
		/// Stop.
		/// </summary>
		public static Image Stop { get { return FromName("Stop"); } }


		/// <summary>
		/// StopWhite.
		/// </summary>
		public static Image StopWhite { get { return FromName("StopWhite"); } }


		/// <summary>
		/// ToBottom.
		/// </summary>
		public static Image ToBottom { get { return FromName("ToBottom"); } }


		/// <summary>
		/// ToBottomWhite.
		/// </summary>
		public static Image ToBottomWhite { get { return FromName("ToBottomWhite"); } }


		/// <summary>
		/// ToLeft.
		/// </summary>
		public static Image ToLeft { get { return FromName("ToLeft"); } }


		/// <summary>
		/// ToLeftWhite.
		/// </summary>
		public static Image ToLeftWhite { get { return FromName("ToLeftWhite"); } }


		/// <summary>
		/// ToRight.
		/// </summary>
		public static Image ToRight { get { return FromName("ToRight"); } }


		/// <summary>
		/// ToRightWhite.
		/// </summary>
		public static Image ToRightWhite { get { return FromName("ToRightWhite"); } }


		/// <summary>
		/// ToTop.
		/// </summary>
		public static Image ToTop { get { return FromName("ToTop"); } }


		/// <summary>
		/// ToTopWhite.
		/// </summary>
		public static Image ToTopWhite { get { return FromName("ToTopWhite"); } }


		/// <summary>
		/// Undo.
		/// </summary>
		public static Image Undo { get { return FromName("Undo"); } }


		/// <summary>
		/// UndoWhite.
		/// </summary>
		public static Image UndoWhite { get { return FromName("UndoWhite"); } }


		/// <summary>
		/// WebSupport.
		/// </summary>
		public static Image WebSupport { get { return FromName("WebSupport"); } }


		/// <summary>
		/// WebSupportWhite.
		/// </summary>
		public static Image WebSupportWhite { get { return FromName("WebSupportWhite"); } }


		/// <summary>
		/// Yes.
		/// </summary>
		public static Image Yes { get { return FromName("Yes"); } }


		/// <summary>
		/// YesWhite.
		/// </summary>
		public static Image YesWhite { get { return FromName("YesWhite"); } }
	}
}
