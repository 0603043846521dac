/*
 * A single query reporting a zombie state as a bool.
 */
using UnityEngine;

public interface IMono
{
    bool getZombie();
}
