/*
 * Drives an Animator through three bool parameters, STAND, IN and OUT. The Animator is fetched
 * lazily, and if it is disabled it is rebound to its default state and re-enabled before a state
 * change. StartChange sets only STAND on its first call per instance and all three on each later
 * call, so the first tab selection animates differently from later switches.
 */
using UnityEngine;

public class UIShopBuyCoinBotRightAnimator : MonoBehaviour
{
   Animator Animator;

   Animator p_Animator
   {
      get
      {
         if (Animator == null)
         {
            Animator = GetComponent<Animator>();
         }

         return Animator;
      }
   }

   public void StartToMid()
   {
      if (p_Animator.enabled == false)
      {
         p_Animator.Rebind();
         p_Animator.enabled = true;
      }

      p_Animator.SetBool("STAND", true);
      p_Animator.SetBool("IN", false);
      p_Animator.SetBool("OUT", false);
   }


   private bool isFirst;

   public void StartChange()
   {
      if (p_Animator.enabled == false)
      {
         p_Animator.Rebind();
         p_Animator.enabled = true;
      }

      if (isFirst == false)
      {
         isFirst = true;


         p_Animator.SetBool("STAND", true);
         p_Animator.SetBool("OUT", false);
         p_Animator.SetBool("IN", false);


         return;
      }


      p_Animator.SetBool("STAND", true);
      p_Animator.SetBool("OUT", true);
      p_Animator.SetBool("IN", true);
   }

   public void Enable(bool isEnable)
   {
      p_Animator.enabled = isEnable;
   }

   /// <summary>
   /// Clears OUT only; STAND and IN keep their values.
   /// </summary>
   public void Off()
   {
      p_Animator.SetBool("OUT", false);
   }
}
