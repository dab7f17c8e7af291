/*
 * Keeps name/value entity pairs in a serializable list and finds a name by its integer value. Add
 * silently drops the five predefined XML entity names and does not check for duplicates.
 */
using System;
using System.Collections;
using System.Xml.Serialization;


namespace RentaZo.DocConverters.XML
{
	[XmlInclude(typeof(Entity))]
	[Serializable()]
	public class ImportedEntityCollection
	{
		public ArrayList chars;
		public ImportedEntityCollection()
		{
			chars = new ArrayList();
		}

		/// <summary>
		/// First match wins; null when no entry has that value.
		/// </summary>
		public string GetNameOfChar(int unicode)
		{
			for (int i = 0; i < chars.Count; i++)
				if(((Entity)chars[i]).val == unicode)
					return ((Entity)chars[i]).name;
			return null;	
		}

		public void Add(int val, String name)
		{
			if (name == "amp" || name == "lt" || name == "gt" || name == "apos" || name == "quot")
				return;
            Entity ent = new Entity();
			ent.name = name;
			ent.val = val;
			chars.Add(ent);
		}

        [Serializable]
		public class Entity
		{
			public string name;
			public int val;
		}
	}
}
