using System;
using System.Collections.Generic;

namespace SUP
{
   /// <summary>
   /// Each Item in the binary may contain up to a number of occurances.
   /// Item will store the size of each occurance, the number of occurances
   ///   and the separation distance in bytes between occurances. The Parts (below)
   ///   will store the offset of the data for each structure (Item) within
   ///   that occurance block
   /// </summary>
   public class Item
   {
      private Int32 address;
      private Int32 size;
      private Int32 occurances;
      private Int32 separation;
      private bool uploadable;

      private Dictionary<String, Part> parts;

      /// <summary>
      /// The address where this Item starts.
      /// </summary>
      public Int32 Address
      {
         get
         {
            return address;
         }

         set
         {
            address = value;
         }
      }

      /// <summary>
      /// The Size, in bytes, of the item (each occurance).
      /// </summary>
      public Int32 Size
      {
         get
         {
            return size;
         }

         set
         {
            size = value;
         }
      }

      /// <summary>
      /// The number of occurances for this particular Item.
      /// </summary>
      public Int32 Occurances
      {
         get
         {
            return occurances;
         }

         set
         {
            occurances = value;
         }
      }

      /// <summary>
      /// The number of bytes between occurances.
      /// </summary>
      public Int32 Separation
      {
         get
         {
            return separation;
         }

         set
         {
            separation = value;
         }
      }

      /// <summary>
      /// Read only; it is set only through the constructor.
      /// </summary>
      public Boolean Uploadable
      {
         get
         {
            return uploadable;
         }
      }

      /// <summary>
      /// Gets the dictionary of parts for this Item.
      /// </summary>
      public Dictionary<String, Part> Parts
      {
         get
         {
            return parts;
         }
      }

      /// <summary>
      /// The constructor for an Item.
      /// </summary>
      /// <param name="address">The address where this Item starts.</param>
      /// <param name="size">The size of each occurance of this item.</param>
      /// <param name="occurances">The number of occurances for this Item.</param>
      /// <param name="separation">The separation in bytes between each occurance.</param>
      public Item(Int32 address, Int32 size, Int32 occurances, Int32 separation, Boolean uploadable)
      {
         this.address = address;
         this.size = size;
         this.occurances = occurances;
         this.separation = separation;
         this.uploadable = uploadable;

         // Constructor
         parts = new Dictionary<string, Part>();
      }

      /// <summary>
      /// Adds a Part to the Dictionary of parts for this Item.
      /// </summary>
      /// <param name="name">The name of the Part.</param>
      /// <param name="newPart">The new part.</param>
      public void AddPart(String name, Part newPart)
      {
         // Part names must be unique within an item; a duplicate throws.
         parts.Add(name, newPart);
      }
   }
}
