/*
 * Serializable per-level settings, held as LevelManager.Levels entries: the player and its
 * controls, the level root, the spawn pose, the objective count, timing and instruction text.
 */
using System;
using UnityEngine;

[Serializable]
public class Level_Data
{
    [Header("Main Player")]
    public GameObject PlayerMain;

    [Header("Controlls")]
    public GameObject playerControls;
    public GameObject LevelObject;
    public Transform  SpawnPoint;
    public int        Objective;
    [Tooltip("Level Time will not be considered if this is Unchecked.")]
    public bool       isTimeBased;
    public float      LevelTime;
    [Multiline]
    public string     Instruction;
}
