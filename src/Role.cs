/*
 * An empty asset base that Job and Employee compare to match jobs with employees.
 */
using UnityEngine;

public class Role : ScriptableObject
{}
