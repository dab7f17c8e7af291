/*
 * Stores one entity's name, integer code and optional character value, with getter methods. A code
 * of -2 given to the three-argument constructor marks it as a tag; otherwise tag stays false.
 */
using System;

namespace RentaZo.DocConverters.XML
{
	[Serializable()]
	public class XMLEntity
	{
		public string name;
		public int cod;
		public string charvalue;
		public bool tag;

		public XMLEntity()
		{
		}

		public XMLEntity(string name, int cod)
		{
			this.name = name;
			this.cod = cod;
			tag = false;
		}

		public XMLEntity(string name, string charvalue, int cod)
		{
			this.name = name;
			this.charvalue = charvalue;
			this.cod = cod;
			tag = false;
			if (cod == -2)
				tag = true;
		}

		public string getName()
		{
			return name;
		}

		public bool isTag()
		{
			return tag;
		}

		public int getCod()
		{
			return cod;
		}

		public string getCharValue()
		{
			return charvalue;
		}
	}
}
