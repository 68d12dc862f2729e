/*
 * Swaps clips inside the object's Animator at runtime. Awake wraps the existing controller in a
 * new override controller and installs it. Each Changer method then overwrites one or more named
 * states' clips with a random pick from the matching inspector list. Awake must run before any
 * Changer call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class AnimationsClipList : MonoBehaviour {

    public List<AnimationClip> m_listClipAttack;

    public List<AnimationClip> m_listClipDeath;

    public List<AnimationClip> m_listClipHitdamge;

    public List<AnimationClip> m_listClipIdle;

    public List<AnimationClip> m_listClipRun;

    public List<AnimationClip> m_listClipRunAttack;

    public AnimatorOverrideController animatorOverrideController;

    protected Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
        // The override starts from the current controller, so states that are not overridden keep
        // their original clips.
        animatorOverrideController = new AnimatorOverrideController(animator.runtimeAnimatorController);
        animator.runtimeAnimatorController = animatorOverrideController;
    }

    public AnimationClip GetClipRandom(List<AnimationClip> m_listClip)
    {
        // The int overload of Range excludes its upper bound, so a list of 3 yields index 0, 1 or
        // 2. The list must hold at least one clip.
        return m_listClip[UnityEngine.Random.Range(0, m_listClip.Count)];
    }

    public void ChangerClipAttack()
    {

        animatorOverrideController["Attk_1"] = GetClipRandom(m_listClipAttack);
        animatorOverrideController["Attk_2"] = GetClipRandom(m_listClipAttack);
        animatorOverrideController["Attk_3"] = GetClipRandom(m_listClipAttack);
      

    }
    public void ChangerClipIdle()
    {

        animatorOverrideController["Idle"] = GetClipRandom(m_listClipIdle);

    }
    public void ChangerClipDeath()
    {

        animatorOverrideController["Dead_1"] = GetClipRandom(m_listClipDeath);

    }
    public void ChangerClipRun()
    {

        animatorOverrideController["Run"] = GetClipRandom(m_listClipRun);

    }
    public void ChangerClipDmage()
    {

        animatorOverrideController["Hurt_1"] = GetClipRandom(m_listClipHitdamge);

    }
    public void ChangerClipRunAtk()
    {

        animatorOverrideController["RunAttk_1"] = GetClipRandom(m_listClipRunAttack);

    }
}
