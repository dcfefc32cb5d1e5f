/*
 * Drawer button for My Works, which lists the pages that have a saved file. After the drawer
 * closes, Execute rebuilds the My Works list from the Saves folder, makes it current, and shows
 * it, or shows the empty-works screen when nothing matches. Unlike the other drawer buttons,
 * Execute reloads and shows the list even when My Works is already current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Button))]
public class MyWorksButtonController : Singleton<MyWorksButtonController>
{
	void Start ()
    {
		GetComponent<Button> ().onClick.AddListener (OnButtonClick);
	}

    private void OnButtonClick()
    {
        Singleton<NavigationDrawer>.Inst.navDrawer.Close();

        Invoke ("Execute", Singleton<NavigationDrawer>.Inst.navDrawer.animationDuration);
        Singleton<NavigationDrawer>.Inst.UpdateHighlight ( Singleton<AppManager>.Inst.AppState.MyWorksCategory);

        Singleton<MainMenuController> .Inst.SetTitle ( "My Works" );
        Singleton<SettingsMenuController>.Inst.Hide ();
        Singleton<HelpMenuController>.Inst.Hide ();

        if (Singleton<AppManager> .Inst.AppState.CurrentCategory != Singleton<AppManager> .Inst.AppState.MyWorksCategory)
        {
            Singleton<CategoryMenuController>.Inst.Hide ();
            Singleton<SubCategoryMenuController>.Inst.Hide ();
            Singleton<EmptyWorksController>.Inst.Hide ();
        }
    }

    public void Execute()
    {
		LoadMyWorksList();

		Singleton<AppManager> .Inst.AppState.CurrentCategory = Singleton<AppManager> .Inst.AppState.MyWorksCategory;
		Singleton<AnalyticsManager> .Inst.SendFirstRunInteraction ("my_works_opened", string.Empty);

		if (Singleton<AppManager> .Inst.AppState.MyWorksCategory .PageConfigList.Count > 0)
		{
			Singleton<SubCategoryMenuController> .Inst.Show ();
		} else
		{
			Singleton<EmptyWorksController>.Inst.Show ();
		}
	}

    /// <summary>
    /// Return saves dirrectory.
    /// </summary>
    /// <value>Saves directory.</value>
    public static string SaveDirectory
    {
        // Creates the Saves folder under persistentDataPath on first access, so callers can list
        // it without checking that it exists.
        get
        {
            string savesPath = Path.Combine(Application.persistentDataPath, "Saves");

            if (!Directory.Exists(savesPath))
                Directory.CreateDirectory(savesPath);

            return savesPath;
        }
    }

    /// <summary>
    /// Matches every page of every category by Name against save file names without their
    /// extension, newest write first. With cat.png newer than dog.png, the list becomes cat then
    /// dog. Pages with no file are left out, and a name found in two categories adds both pages.
    /// </summary>
    private void LoadMyWorksList()
    {
        List<string> fileList = new List<string> (
            Directory.GetFiles (SaveDirectory)
                .OrderByDescending (d => new FileInfo (d).LastWriteTime)
                .Select (Path.GetFileNameWithoutExtension)
                .ToArray ()
        );
        Singleton<AppManager>.Inst.AppState.MyWorksCategory.PageConfigList.Clear ();

        foreach (ImageCategoryConfig ic in Singleton<AppManager>.Inst.CurrentColoringBookConfig.ImageCategoryList)
        {
            foreach (var pc in ic.PageConfigList)
            {
                if (fileList.Contains (pc.Name))
                {
                    Singleton<AppManager>.Inst.AppState.MyWorksCategory.PageConfigList.Add (pc);
                }
            }
        }

        // FindIndex gives each page the position of its file, so sorting puts the most recently
        // written first; OrderBy is stable, so pages with the same name keep their category order.
        Singleton<AppManager>.Inst.AppState.MyWorksCategory.PageConfigList = Singleton<AppManager>.Inst.AppState.MyWorksCategory
                .PageConfigList
                .OrderBy (b => fileList.FindIndex (a => a == b.Name))
                .ToList ();
    }
}
