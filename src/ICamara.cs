/*
 * Called by UIBoton: click when pressed, launch with the button id on release.
 */
using UnityEngine;

public interface ICamara
{
    void click();
    void launch(int id);
}
