/*
 * Serializable data for one skill upgrade, editable in the inspector, with placeholder text
 * defaults and a ten-entry price list.
 */
using UnityEngine;

[System.Serializable]
public class SkillsUpgradeModel {

    public string title = "title";
    public int[] price = {10, 20, 30, 40, 50, 60, 70, 80, 90, 10};
    public string description = "This is the Description of The Skill.";
    public string iconName = "upgrades_1";
    public string skillPropertiesName = string.Empty;
}
