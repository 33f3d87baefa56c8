using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens prefabs from Resources. LoadOther puts a free-standing panel under the given parent.
/// Load opens a game panel (scene, close-up, item view) under "Canvas_scene/PanelRoot" and keeps
/// it on a stack, so lastPanel goes back to the panel below. A closed panel is hidden and kept, and
/// a later Load of the same name shows it again, as it does a panel the scene holds under the
/// root; one loaded with aotodestory, or closed with dele,
/// is destroyed instead.
/// </summary>
public class PanelManager
{
	/// <summary>
	/// True while a modal panel is open; showJoy then leaves the joystick knob alone.
	/// </summary>
	public static bool isUiShow;

	private static PanelManager instance;
	private List<GameObject> stack = new List<GameObject>();
	private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
	private HashSet<GameObject> autoDestroy = new HashSet<GameObject>();

	public static PanelManager GetInstance()
	{
		if (instance == null)
			instance = new PanelManager();
		return instance;
	}

	/// <summary>
	/// The copy is named like the prefab, without "(Clone)".
	/// </summary>
	public GameObject LoadOther(string resPath, Transform parent)
	{
		GameObject go = Object.Instantiate(Resources.Load(resPath) as GameObject, parent);
		go.name = go.name.Replace("(Clone)", "");
		return go;
	}

	/// <summary>
	/// Loads dir+panelName, or shows the copy already loaded, and puts it on top of the stack.
	/// heidLastPanel hides the panel that was on top.
	/// </summary>
	public GameObject Load(string dir, string panelName, bool heidLastPanel, bool aotodestory)
	{
		stack.RemoveAll(p => p == null);
		GameObject go;
		panels.TryGetValue(panelName, out go);
		if (go != null)
			stack.Remove(go);
		if (heidLastPanel && stack.Count > 0)
			stack[stack.Count - 1].SetActive(false);
		if (go == null)
		{
			// A panel that the scene already holds under the root is taken as it is.
			Transform root = GameObject.Find("Canvas_scene/PanelRoot").transform;
			go = root.Find(panelName) != null ? root.Find(panelName).gameObject : LoadOther(dir + panelName, root);
			panels[panelName] = go;
		}
		if (aotodestory)
			autoDestroy.Add(go);
		else
			autoDestroy.Remove(go);
		go.SetActive(true);
		stack.Add(go);
		return go;
	}

	public void lastPanel()
	{
		lastPanel(false, false);
	}

	/// <summary>
	/// Closes the top panel and shows the one below; showInit runs that one's OnEnable again even
	/// if it was still shown. The last panel left on the stack (the scene) is not closed.
	/// </summary>
	public void lastPanel(bool showInit, bool dele)
	{
		stack.RemoveAll(p => p == null);
		if (stack.Count < 2)
			return;
		heidPanel(dele);
		GameObject last = stack[stack.Count - 1];
		if (showInit)
			last.SetActive(false);
		last.SetActive(true);
	}

	/// <summary>
	/// Takes the top panel off the stack: destroyed with dele or aotodestory, otherwise hidden.
	/// </summary>
	public void heidPanel(bool dele)
	{
		stack.RemoveAll(p => p == null);
		if (stack.Count == 0)
			return;
		GameObject go = stack[stack.Count - 1];
		stack.RemoveAt(stack.Count - 1);
		if (dele || autoDestroy.Contains(go))
		{
			panels.Remove(go.name);
			autoDestroy.Remove(go);
			Object.Destroy(go);
		}
		else
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// A panel opened with Load and not destroyed, shown or hidden, by its prefab name; or null.
	/// </summary>
	public Transform GetPanel(string name)
	{
		GameObject go;
		if (panels.TryGetValue(name, out go) && go != null)
			return go.transform;
		return null;
	}

	/// <summary>
	/// Closes the waiting overlay, which is GameManager's own (showWaiting/closeWaiting_): a gold
	/// change or a purchase result ends the wait.
	/// </summary>
	public void closeWaiting()
	{
		GameManager.GetInstance().closeWaiting_();
	}
}
