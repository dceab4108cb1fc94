// Stand-ins for the asset-store plug-ins: MNPopup (native dialogs), ControlFreak2 (input), FPSPlayer (first-person controller) and SimpleJSON (its namespace only).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MNPopup
{
    public static List<MNPopup> open = new List<MNPopup>();   // the dialogs on screen, newest last
    string title, message;
    List<(string label, Action action)> actions = new List<(string, Action)>();
    Action dismissed;

    public MNPopup(string title, string message) { this.title = title; this.message = message; }

    public void AddAction(string title, Action action) => actions.Add((title, action));
    public void AddDismissListener(Action listener) => dismissed += listener;

    public void Show()
    {
        open.Add(this);
        Debug.Log("[popup] " + title + ": " + message + " [" + string.Join("] [", actions.Select(a => a.label)) + "]");
    }

    /* The player taps an action of the newest dialog that has it; the dialog closes */
    public static bool tap(string label)
    {
        var popup = open.LastOrDefault(p => p.actions.Any(a => a.label == label));
        if (popup == null) return false;
        open.Remove(popup);
        popup.actions.First(a => a.label == label).action();
        popup.dismissed?.Invoke();
        return true;
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keysDown.Contains(key);
    }
}

public class FPSPlayer : MonoBehaviour { }

namespace SimpleJSON { }
