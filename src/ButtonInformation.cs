using System;

/// <summary>
/// A message box button: its label and what a click runs.
/// </summary>
public class ButtonInformation
{
    public string buttonName;
    public Action buttonFunc;
    public UIEventListener.VoidDelegate buttonDelegate;
}
