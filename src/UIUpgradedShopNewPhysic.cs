/*
 * Switches a set of 2D bodies plus tableName between Dynamic and Kinematic after a 0.5 s real-time
 * delay, and while they are dynamic it pushes tableName with a small random force. The push loop
 * starts in Start and runs for the object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIUpgradedShopNewPhysic : MonoBehaviour
{

   public Rigidbody2D[] rigidbody2Ds;
   public Rigidbody2D tableName;

   [SerializeField]bool isPhysiced;
   bool isAddforced;

   private void Start()
   {
      StartCoroutine(DelayAddforcePhysic());
   }

   /// <summary>
   /// Checks every 20 s of real time. When physics is on, it pushes tableName once with x and y
   /// each between 0 and 2.5, then waits 5 s, so pushes are at least 25 s apart.
   /// </summary>
   IEnumerator DelayAddforcePhysic()
   {
      while (true)
      {
         if (isPhysiced == true && isAddforced==false)
         {
            isAddforced = true;
            tableName.AddForce(new Vector2(Random.Range(0, 2.5f), Random.Range(0, 2.5f)));
            yield return new WaitForSecondsRealtime(5);
            isAddforced = false;
         }

         yield return new WaitForSecondsRealtime(20);
      }
   }

   public void IsPhysic(bool v)
   {
      // Each call starts its own delayed coroutine, so rapid calls are applied in order half a
      // second later, and the last one wins.
      StartCoroutine(_IsPhysic(v));
   }

   IEnumerator _IsPhysic(bool isphysic)
   {
      yield return new WaitForSecondsRealtime(0.5f);
      DelayIsPhysic(isphysic);
   }

   void DelayIsPhysic(bool isPhysic)
   {
      isPhysiced = isPhysic;
      if (isPhysic == true)
      {
         for (int i = 0; i < rigidbody2Ds.Length; i++)
         {
            rigidbody2Ds[i].bodyType = RigidbodyType2D.Dynamic;
         }

         tableName
            .bodyType = RigidbodyType2D.Dynamic;
      }
      else
      {
         for (int i = 0; i < rigidbody2Ds.Length; i++)
         {
            rigidbody2Ds[i].bodyType = RigidbodyType2D.Kinematic;
         }

         tableName.bodyType = RigidbodyType2D.Kinematic;
      }
   }
}
