/*
 * Enum of three hero states: idle, surf and wallJump.
 */
using UnityEngine;

public enum HeroState{idle, surf, wallJump}
