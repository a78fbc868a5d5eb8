using System;
using UnityEngine;
using elnotec.Utilities;


namespace elnotec.Utilities
{
    [Serializable]
    public struct MarkerNameType
    {
        /// <summary>
        /// Enum.GetNames orders names by value, so an index matches the enum value only when the
        /// values run 0, 1, 2 and so on.
        /// </summary>
        static public string[] enumNames = Enum.GetNames(typeof(MarkerType));

        [HideInInspector]
        public MarkerType type;
        [HideInInspector]
        public int hash;
        [HideInInspector]
        public string name;

        public MarkerNameType(MarkerType markerType)
        {
            type = markerType;
            name = Enum.GetName(typeof(MarkerType), markerType);
            hash = name.GetHashCode();
        }
        public MarkerNameType(string name)
        {
            // An unknown name maps to type 1.
            type = (MarkerType)NameTypeUtils.GetMarkerTypeForName(name, enumNames);
            this.name = name;
            hash = name.GetHashCode();
        }


        public override string ToString()
        {
            return "NameType: " + type.ToString() + " " + name + " " + hash.ToString();
        }
    }

    static public class NameTypeUtils
    {
        public static int GetMarkerTypeForName(string name, string[] enumNames)
        {
            for (int i = 0; i < enumNames.Length; i++)
                if (name == enumNames[i])
                    return i;
            // Fallback value for a name that is not found.
            return 1;
        }
    }
}




namespace elnotec.Utilities.Networking
{
	/// <summary>
	/// Drop onto a prefab to ensure that it only survives if the NetLib matches. This is so people can make a single Project work
	/// with both PUN and PUN2 first just build as PUN, then without restarting Unity or removing the call, build again as
	/// PUN2.
	/// </summary>
	public class AutoDestroyWrongNetLib : MonoBehaviour
	{
		[SerializeField]
		public NetLib netLib = NetLib.UNET;
		public enum NetLib { UNET, PUN, PUN2, PUNAndPUN2 };

		void Awake()
		{
			// The enum values run 0 to 3, so PUN2 (2) and PUNAndPUN2 (3) keep the object, while
			// UNET (0) and PUN (1) give 0 and destroy it.
			if ((netLib & NetLib.PUN2) == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
