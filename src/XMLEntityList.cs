/*
 * Keeps an ordered list of entities and finds repeated codes among them. Codes below zero never
 * count as conflicts, so any number of entities may share them. CheckConsistency reports whether a
 * nonnegative code repeats, and GetInconsistentEntities collects each entity whose code repeats.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace RentaZo.DocConverters.XML
{
	[XmlInclude(typeof(XMLEntity))]
	[Serializable()]
	public class XMLEntityList
	{
		public ArrayList entities;

		public XMLEntityList()
		{
			entities = new ArrayList();
		}

		/// <summary>
		/// Skips names already present; new entries get code -1, so they never count as duplicates.
		/// </summary>
		public void addEntity(string name)
		{
			for(int i = 0; i < entities.Count; i++)
				if(((XMLEntity)entities[i]).getName() == name)
					return;
			
			entities.Add(new XMLEntity(name, -1));
		}

		public void addEntity(string name, string charvalue, int cod)
		{
			entities.Add(new XMLEntity(name, charvalue, cod));
		}

		public int getCount()
		{
			return entities.Count;
		}

		public XMLEntity getEntity(int i)
		{
			return (XMLEntity)entities[i];
		}

		/// <summary>
		/// Returns the first match's code, or -1 if none, the same code that name-only entries get.
		/// </summary>
		public int getEntity(string name)
		{
			int ret = -1;
			for(int i = 0; i < entities.Count; i++)
			{
				if(((XMLEntity)entities[i]).getName() == name)
				{
					ret = ((XMLEntity)entities[i]).getCod();
					return ret;
				}
			}
			return ret;
		}

		public bool CheckConsistency()
        {
			ArrayList alreadyInserted = new ArrayList();

            foreach (Object o in entities)
			{
				XMLEntity en = o as XMLEntity;
				if (alreadyInserted.Contains(en.cod) && en.cod >= 0)
					return false;
				alreadyInserted.Add(en.cod);
			}
			return true;
		}


		/// <summary>
		/// The first pass records codes seen again; the second copies every entity with such a
		/// code, including its first holder. For example, codes 5, 7, 5 return both entries with
		/// code 5.
		/// </summary>
		public XMLEntityList GetInconsistentEntities()
		{
			XMLEntityList ret = new XMLEntityList();
			ArrayList alreadyDone = new ArrayList();
			ArrayList alreadyInserted = new ArrayList();
            
			foreach (Object o in entities)
			{
				XMLEntity en = o as XMLEntity;
				if (!alreadyInserted.Contains(en.cod) && en.cod >=0)
					alreadyInserted.Add(en.cod);
				else if (en.cod >= 0)
					alreadyDone.Add(en.cod);
			}

			foreach (Object o in entities)
			{
				XMLEntity en = o as XMLEntity;
				if (alreadyDone.Contains(en.cod) && en.cod >= 0)
					ret.addEntity(en.name, en.charvalue, en.cod);
			}

			return ret;
		}
	}
}
