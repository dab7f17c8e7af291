/*
 * Holds the settings for one XML conversion format: tag and entity lists, selected entity groups,
 * DTD path, default encoding and converter flags. These settings are stored either as binary .mxbf
 * files in a fixed "XML Formats" folder under the common application data directory, or as .mxf
 * XML files chosen by the user. Character lookups, in both directions (name to code and code to
 * name), check the handled entity list first and then each selected predefined entity group in
 * list order. Binary and XML loaders take one shared lock, and the XML loader clears an imported
 * DTD path whose file name is already used by a stored binary format. The two file forms carry
 * different data: binary output includes private fields, while XML output includes only public
 * read/write members.
 */
using System;
using System.Collections;
using System.Text;
using RentaZo.DocConverterFramework;
using RentaZo.DocConverters.XML.EntityGroupes;
using System.Xml.Serialization;

namespace RentaZo.DocConverters.XML
{
	/// <summary>
	/// The attribute lets the binary formatter in writeBinary and getDeserialized write and read
	/// every field, private ones included, so any new field must also be serializable.
	/// </summary>
	[Serializable]
	public class XMLFilterConfiguration : RentaZo.DocConverterFramework.DocumentConverterConfigurationBase
	{
		private object newTypeConfig;
		/// <summary>
		/// Typed as object, so whatever is assigned is carried by both serializers and callers must
		/// cast it back themselves.
		/// </summary>
		public object NewTypeConfig
		{
			get
			{
				return this.newTypeConfig;
			}
			set
			{
				this.newTypeConfig=value;
			}
		}

		public string name;		
		
		/// <summary>
		/// Full path as set by the caller; the loaders compare only the part after the last
		/// backslash.
		/// </summary>
		public string dtdPath;
		/// <summary>
		/// Filled by addTagList and emptied by reset; because it is private it goes only into
		/// binary files, never into XML output.
		/// </summary>
		private XMLTagList tlFound;
		/// <summary>
		/// The tag list the converter works from: GetInlineTagsInfo, GetHandledTagPrototype and
		/// TagList all read this one, not tlFound.
		/// </summary>
		public XMLTagList tlHandled;
		/// <summary>
		/// Receives names from addEntityList; private, so an XML-loaded configuration always comes
		/// back with an empty list here.
		/// </summary>
		private XMLEntityList elFound;
		/// <summary>
		/// First place looked at by every entity lookup below, in both directions, before any
		/// entity group.
		/// </summary>
		public XMLEntityList elHandled;
		private ArrayList sourcefiles;
		/// <summary>
		/// Holds XmlEntityGroupes values that are unboxed as int by the lookup switches; the order
		/// of entries decides which group wins when two groups map the same name or character.
		/// </summary>
		public ArrayList entitygroupes;
		
		public string defaultEncoding;


		private string oeName;
		
		private bool restoreCustomEntities;
		
		


		
		/// <summary>
		/// Public, so unlike the private fields around it this is written by the XML serializer as
		/// well as the binary one.
		/// </summary>
		public ImportedEntityCollection iecImportedEntities;

		
		private string iestr;
		
		private string oestr;
		
		private bool recordlog;
		
		private bool importcomments; 

		/// <summary>
		/// Stores the four converter settings as given so GetConverterVariables can hand them back;
		/// they survive a binary save and load but, being private, are not written to XML.
		/// </summary>
		public void SetConverterVariables(string iestr,string oestr,bool recordlog,bool importcomments)
		{
			this.iestr=iestr;
			this.oestr=oestr;
			this.recordlog = recordlog;
			this.importcomments=importcomments;
		}
		
		/// <summary>
		/// Returns exactly what the last SetConverterVariables call stored, or null and false for
		/// each value if it was never called.
		/// </summary>
		public void GetConverterVariables(out string iestr,out string oestr,out bool recordlog,out bool importcomments)
		{
			iestr=this.iestr;
			oestr=this.oestr;
			recordlog=this.recordlog;
			importcomments=this.importcomments;			
		}
		


		/// <summary>
		/// Parameterless constructor needed by the XML serializer; it leaves name and dtdPath null,
		/// so a configuration made this way has no file name for writeBinary until setName is
		/// called.
		/// </summary>
		public XMLFilterConfiguration() : base(true, false)
		{
			tlFound = new XMLTagList();
			tlHandled = new XMLTagList();
			elFound = new XMLEntityList();
			elHandled = new XMLEntityList();
			entitygroupes = new ArrayList();
			
		}

		/// <summary>
		/// Sets up the same four empty lists as the parameterless constructor, so all lookups and
		/// counts work on a fresh configuration without null checks.
		/// </summary>
		public XMLFilterConfiguration(string name, string dtdPath)
            : base(true, false) // supports xml tags, and doesn't support basic formatting like <U>
		{
			this.name = name; 
			this.dtdPath = dtdPath;
            tlFound = new XMLTagList();
            tlHandled = new XMLTagList();
            elFound = new XMLEntityList();
            elHandled = new XMLEntityList();
			entitygroupes = new ArrayList();
		}

		/// <summary>
		/// A null list is ignored. Each tag is added together with the list's sample file, so every
		/// tag from one call is tied to the same sample.
		/// </summary>
		public void addTagList(XMLTagList taglisttoadd)
		{
			if (taglisttoadd != null)
			{
				for (int indx = 0; indx < taglisttoadd.getCount(); indx++)
				{
					tlFound.addTag(taglisttoadd.getTag(indx), taglisttoadd.getSampleFile());
				}
			}
		}
				

		/// <summary>
		/// Only entity names are copied into elFound; eltoadd must not be null, since its count is
		/// read at once.
		/// </summary>
		public void addEntityList(XMLEntityList eltoadd)
		{
		    for (int indx = 0; indx < eltoadd.getCount(); indx++)
		        elFound.addEntity(eltoadd.getEntity(indx).getName());
		}
		
		/// <summary>
		/// Works only on the found tag list; handled tags are not touched.
		/// </summary>
		public void createOccurences(Encoding ocEnc)
		{
			this.tlFound.createOccurences(ocEnc);
		}
		
		/// <summary>
		/// The file name is the configuration name plus ".mxbf" inside the shared formats folder,
		/// which is created on first use. An existing file is deleted and recreated, so a save
		/// always replaces the old format of the same name.
		/// </summary>
		public void writeBinary()
		{
		    string xmlFormatsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";
            System.IO.DirectoryInfo xmlFormatsDirInfo = new System.IO.DirectoryInfo(xmlFormatsDir);
			if (!xmlFormatsDirInfo.Exists) 
				xmlFormatsDirInfo.Create();	

			string filename = xmlFormatsDir + @"\" + this.name + ".mxbf";
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
			if (fileInfo.Exists) fileInfo.Delete();

            System.IO.FileStream fStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			try
			{
				// Serializes this whole object graph. On failure the message goes to the console
				// and the exception is rethrown to the caller; the finally block still closes the
				// stream, which can leave a partly written file behind.
				f.Serialize(fStream, this); 
			} 
			catch (Exception e) 
			{
				System.Console.WriteLine("Failed to serialize. Reason: " + e.Message);
				throw;
			}
			finally 
			{
				fStream.Close();
			}
			
			
		}

        /// <summary>
        /// Shared by all static loaders so that reads of format files do not overlap. C# lock is
        /// reentrant on one thread, which lets getDeserializedXml call getUsedDtds (and through it
        /// getDeserialized) while already holding it.
        /// </summary>
        static private Object configLoadLock = new Object();

		/// <summary>
		/// Accepts a name with or without the extension: every ".mxbf" occurrence is removed, then
		/// one is appended, so "book" and "book.mxbf" both open "book.mxbf". Opening the stream is
		/// outside the try block, so a missing file throws to the caller, while a file that fails
		/// to deserialize yields null.
		/// </summary>
		public static XMLFilterConfiguration getDeserialized(string name)
		{
			lock (configLoadLock)
			{
				XMLFilterConfiguration desConf = null;
				name = name.Replace(".mxbf", "");
    			string xmlFormatsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";
                System.IO.FileStream fStream = new System.IO.FileStream(xmlFormatsDir + @"\" + name + ".mxbf", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    desConf = (XMLFilterConfiguration)f.Deserialize(fStream);
                }
                catch (Exception)
                {
                }
                finally
                {
                    fStream.Close();
                }

                return desConf;
			}		
		}

		/// <summary>
		/// Same as getDeserialized but takes a full path as given, with no folder or extension
		/// added; a missing file throws, an unreadable one returns null.
		/// </summary>
		public static XMLFilterConfiguration getDeserializedFromPath(string path)
		{ 
			lock (configLoadLock)
			{
				XMLFilterConfiguration desConf = null;

                System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    desConf = (XMLFilterConfiguration)f.Deserialize(fStream);
                }
                catch (Exception)
                {
                }
                finally
                {
                    fStream.Close();
                }

                return desConf;
			}
		}

		
		/// <summary>
		/// Each row is a two-element string array: the configuration name and the DTD file name
		/// without its folder. Files that fail to deserialize are skipped rather than listed, and a
		/// missing folder gives an empty list.
		/// </summary>
		public static ArrayList getFilterConfigurationsList()
		{
			ArrayList retVal = new ArrayList();			
			string xmlFormatsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";
			System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(xmlFormatsDir);
			
			if (dir.Exists)
			{

				foreach(System.IO.FileInfo file in dir.GetFiles("*.mxbf"))
				{
					// file.Name carries the ".mxbf" extension; getDeserialized strips it before
					// rebuilding the path.
					XMLFilterConfiguration conf = getDeserialized(file.Name);
					if (conf == null)
						continue;
                    string[] row = new string[2];
                    row[0] = conf.getName();
                    row[1] = System.IO.Path.GetFileName(conf.getDtdPath());
					retVal.Add(row);
				}
			}
			
			return retVal;
		}


		/// <summary>
		/// Loads every stored binary format in turn, so the cost grows with the number of .mxbf
		/// files in the folder.
		/// </summary>
		public static ArrayList getUsedDtds()
		{
			ArrayList dtds = new ArrayList();			
			string xmlFormatsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";
			System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(xmlFormatsDir);
			if(dir.Exists)
			{

				foreach(System.IO.FileInfo file in dir.GetFiles("*.mxbf"))
				{
					XMLFilterConfiguration conf = getDeserialized(file.Name);
					if (conf == null)
						continue;
					string dtdpath = conf.getDtdPath();
					if(!string.IsNullOrEmpty(dtdpath))
					{
						// Keeps only the text after the last backslash: "C:\dtd\book.dtd" becomes
						// "book.dtd". With no backslash LastIndexOf gives -1, so Remove(0, 0)
						// leaves the string unchanged; forward slashes are not treated as
						// separators.
						dtdpath = dtdpath.Remove(0,dtdpath.LastIndexOf('\\') + 1);
						dtds.Add(dtdpath);
					}
				}
				
			}
			return dtds;

		}



		/// <summary>
		/// The file is written only from the FileOk handler, so cancelling the dialog writes
		/// nothing. The filter pairs a localized description with the *.mxf pattern.
		/// </summary>
		public void writeXml()
		{
			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.FileName = this.name;
			dlg.FileOk +=new System.ComponentModel.CancelEventHandler(mxfPathSelected);
			dlg.Filter = RentaZo.Common.RentaZoResourceManager.Instance.GetString(
				System.Reflection.Assembly.GetExecutingAssembly(),
				"XmlFormatConfiguratorForm.MXFFiles")+"|*.mxf";
			
			dlg.DefaultExt = "mxf"; 
			dlg.ShowDialog();
		}

		/// <summary>
		/// Runs when the user confirms a file name and writes the XML straight to that path.
		/// </summary>
		private void mxfPathSelected(object sender, System.ComponentModel.CancelEventArgs e)
		{
			writeXml(((System.Windows.Forms.SaveFileDialog)sender).FileName);
		}
		
		/// <summary>
		/// XmlSerializer writes only public fields and public read/write properties, so tlFound,
		/// elFound, sourcefiles, the converter variables and the two ownerFilter flags are left out
		/// of the file. Read-only overrides such as Name are also left out. The writer is closed
		/// even when serialization throws, and the exception still reaches the caller.
		/// </summary>
		public void writeXml(string filename)
		{ 
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(XMLFilterConfiguration));
			System.IO.TextWriter w = new System.IO.StreamWriter(filename); 
			try
			{
				s.Serialize(w, this); 
			}
			finally
			{
				w.Close();
			}
		}
		
		/// <summary>
		/// Any failure, from a missing file to malformed XML, is caught and turned into a null
		/// result, unlike the binary loaders, which let a missing file throw.
		/// </summary>
		public static XMLFilterConfiguration getDeserializedXml(string path)
		{
			try
			{
				using (System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					System.Xml.XmlTextReader r = new System.Xml.XmlTextReader(fStream);
					return getDeserializedXml(r);
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// After reading, the DTD file name is compared with those used by stored binary formats.
		/// If it is already in use, dtdPath is cleared, so the imported format does not point at a
		/// DTD another format claims. Example: an imported path "D:\x\book.dtd" is reduced to
		/// "book.dtd"; if some stored format also uses book.dtd, dtdPath becomes "". The reader is
		/// closed here, so callers must not use it afterwards.
		/// </summary>
		public static XMLFilterConfiguration getDeserializedXml(System.Xml.XmlTextReader reader)
		{
			lock (configLoadLock)
			{
				System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(XMLFilterConfiguration));
				XMLFilterConfiguration config = (XMLFilterConfiguration)s.Deserialize(reader);
				ArrayList usedDtds = getUsedDtds();
				string dtdpath = config.getDtdPath();
				if(dtdpath!=null && dtdpath.Length>0)
				{
					dtdpath = dtdpath.Remove(0,dtdpath.LastIndexOf('\\') + 1);
				}

				// A null or empty name never matches, because getUsedDtds adds neither.
				if(usedDtds.Contains(dtdpath))
				{
					config.setDtdPath("");
				}

				// Starts the imported format with no found entities, whatever the XML held.
				config.elFound = new XMLEntityList();
				reader.Close();
				return config;
			}
		}
		
		/// <summary>
		/// Silently does nothing if no stored format of that name exists; the name must be given
		/// without the ".mxbf" extension.
		/// </summary>
		public static void deleteConfiguration(string name)
		{
			string xmlFormatsDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";
			System.IO.FileInfo file = new System.IO.FileInfo(xmlFormatsDir + @"\" + name + ".mxbf");
			if (file.Exists) 
				file.Delete();

		}


		/// <summary>
		/// Looks only in the handled entity list and ignores entity groups; returns whatever that
		/// list reports for a miss.
		/// </summary>
		public int getCustomEntity(string name)
		{
			return elHandled.getEntity(name);		    
		}


		/// <summary>
		/// Resolves an entity name to a character code. The handled list is checked first; only
		/// when it gives -1 are the selected groups tried in list order, and the first group with a
		/// code other than -1 wins. Returns -1 when no source knows the name. Group values that
		/// match no case are skipped.
		/// </summary>
		public int getEntity(string name)
		{
			int code = elHandled.getEntity(name);
			
            if ( code == -1 )
            {
                for ( int indx = 0; indx < entitygroupes.Count; indx++ )
                {
                    switch ( (int)entitygroupes[indx] )
                    {
                        case (int)XmlEntityGroupes.XMLPredefined:
                            code = XMLPredefined.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.HTMLSymbol:
                            code = RentaZo.DocConverters.XML.EntityGroupes.HTMLSymbol.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.HTMLSpecial:
                            code = RentaZo.DocConverters.XML.EntityGroupes.HTMLSpecial.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.HTMLLatin1:
                            code = RentaZo.DocConverters.XML.EntityGroupes.HTMLLatin1.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSAArrows.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSBBinaryOperators.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSCDelimiters.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSNNegatedRelations.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSOOrdinary.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSRRelations.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOTECHGeneralTechnical:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOTECH.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISOPUBPublishing:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISOPUB.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISODIADiacriticalMarcs:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISODIA.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.ISONUMNumericAndLineDrawing:
                            code = RentaZo.DocConverters.XML.EntityGroupes.ISONUM.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.MMLALIASMathMLAliases:
                            code = RentaZo.DocConverters.XML.EntityGroupes.MMLALIAS.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;

                        case (int)XmlEntityGroupes.MMLEXTRAMathMLAdditions:
                            code = RentaZo.DocConverters.XML.EntityGroupes.MMLEXTRA.getEntity(name);
                            if ( code != -1 )
                                return code;
                            break;
                    } // switch
                } // for
            } // if

			return code;
		}
		

		/// <summary>
		/// Reverse lookup, from character code to entity name. Among handled entries, the first one
		/// in list order with that code wins, since later matches are ignored once entity is set.
		/// If none match, groups are tried in selection order and the first non-null name is
		/// returned; null means no mapping.
		/// </summary>
		public string getEntity(int charValue)
		{
			string entity = null;
			for (int indx = 0; indx < elHandled.getCount(); indx++)
			{
			    XMLEntity ent = elHandled.getEntity(indx);
				if ((ent.getCod() == charValue) && (entity == null))
					entity = ent.getName();
			}
			if (entity == null)
			{
                string entity2;
                for ( int i = 0; i < entitygroupes.Count; i++ )
                {
                    switch ( (int)entitygroupes[i] )
                    {
                        case (int)XmlEntityGroupes.XMLPredefined:
                            entity = XMLPredefined.getEntity(charValue);
                            if ( entity != null )
                                return entity;
                            break;

                        case (int)XmlEntityGroupes.HTMLSymbol:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.HTMLSymbol.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.HTMLSpecial:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.HTMLSpecial.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.HTMLLatin1:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.HTMLLatin1.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSAArrows.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSBBinaryOperators.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSCDelimiters.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
                            entity2 =  RentaZo.DocConverters.XML.EntityGroupes.ISOAMSNNegatedRelations.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSOOrdinary.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOAMSRRelations.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOTECHGeneralTechnical:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOTECH.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISOPUBPublishing:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISOPUB.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISODIADiacriticalMarcs:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISODIA.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.ISONUMNumericAndLineDrawing:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.ISONUM.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.MMLALIASMathMLAliases:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.MMLALIAS.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break;

                        case (int)XmlEntityGroupes.MMLEXTRAMathMLAdditions:
                            entity2 = RentaZo.DocConverters.XML.EntityGroupes.MMLEXTRA.getEntity(charValue);
                            if ( entity2 != null )
                                return entity2;
                            break; 
                    } // switch
                } // for
            } // if

			return entity;
		}

		/// <summary>
		/// Counts every source that could name this character: each handled entry with the code,
		/// plus one for each selected group that maps it. For example, two handled entries for a
		/// code plus one selected group mapping it gives 3. A group listed twice in entitygroupes
		/// is counted twice.
		/// </summary>
		public int getEntityCount(int charValue)
		{
			int counter = 0;


			for (int indx = 0; indx < elHandled.getCount(); indx++)
			{
				XMLEntity ent = elHandled.getEntity(indx);
				if (ent.getCod() == charValue)
					counter++;
			}



		    for ( int i = 0; i < entitygroupes.Count; i++ )
		    {
		        switch ( (int)entitygroupes[i] )
		        {
		            case (int)XmlEntityGroupes.XMLPredefined:
		                {
		                    if ( XMLPredefined.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.HTMLSymbol:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.HTMLSymbol.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.HTMLSpecial:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.HTMLSpecial.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.HTMLLatin1:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.HTMLLatin1.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSAArrows.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSBBinaryOperators.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSCDelimiters.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSNNegatedRelations.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSOOrdinary.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOAMSRRelations.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOTECHGeneralTechnical:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOTECH.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISOPUBPublishing:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISOPUB.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISODIADiacriticalMarcs:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISODIA.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.ISONUMNumericAndLineDrawing:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.ISONUM.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.MMLALIASMathMLAliases:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.MMLALIAS.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		            case (int)XmlEntityGroupes.MMLEXTRAMathMLAdditions:
		                {
		                    if ( RentaZo.DocConverters.XML.EntityGroupes.MMLEXTRA.getEntity(charValue) != null )
		                        counter++;
		                    break;
		                }
		        }
		    }

		    return counter;
		}


		/// <summary>
		/// Public read/write, so it is stored in both binary and XML files.
		/// </summary>
		public bool RestoreCustomEntities 
		{
			get
			{
				return this.restoreCustomEntities;
			}
			set
			{
				this.restoreCustomEntities=value;
			}
		}

    
		/// <summary>
		/// Backed by a private field but exposed as a read/write property, so it still goes into
		/// XML output.
		/// </summary>
		public override string OeName
		{
			get
			{
				return this.oeName;
			}
			set
			{
				this.oeName=value;
			}
		}



		public string getName()
		{
			return name;
		}

		public void setName(string name)
		{
			this.name = name;
		}

		public string getDtdPath()
		{
			return dtdPath;
		}

		public void setDtdPath(string path)
		{
			dtdPath = path;
		}

		public int getFoundTagCount()
		{
			return tlFound.getCount();
		}


		public XMLTagList getFoundTagList()
		{
			return tlFound;
		} 

		public XMLTagList getHandledTagList()
		{
			return tlHandled;
		}

		/// <summary>
		/// Discards all found tags by swapping in a new list; handled tags are kept.
		/// </summary>
		public void reset()
		{
			this.tlFound = new XMLTagList();
		}

		/// <summary>
		/// Replaces the handled tag list, so GetInlineTagsInfo returns an empty array and
		/// GetHandledTagPrototype returns null for names other than "inx" until tags are added
		/// again.
		/// </summary>
		public void resetHandled()
		{
			this.tlHandled = new XMLTagList();
		}
		
		public XMLEntityList getFoundEntityList()
		{
			return elFound;
		}

		public XMLEntityList getHandledEntityList()
		{
			return elHandled;
		}

		/// <summary>
		/// Keeps the caller's list object itself, so later changes the caller makes to it show up
		/// in lookups here.
		/// </summary>
		public void setHandledEntityList(XMLEntityList entlist)
		{
			elHandled = entlist;
		}
		public void resetHandledEntityList()
		{
			this.elHandled = new XMLEntityList();
		}
		
		public void resetFoundEntityList()
		{
			this.elFound = new XMLEntityList();
		}
		
		/// <summary>
		/// Stored by reference and private, so it is kept in binary files only.
		/// </summary>
		public void setSourceFiles(ArrayList sf)
		{
			sourcefiles=sf;
			
		}

		public ArrayList getSelectedEntityGroupes()
		{
			return entitygroupes;
		}
		
		public void setDefaultEncoding(string defenc)
		{
			defaultEncoding = defenc;
		}
		
		public string getDefaultEncoding()
		{
			return defaultEncoding;
		}
		
		public ArrayList getSourceFiles()
		{
			return sourcefiles;
		}
		
		/// <summary>
		/// Makes two passes over the handled tags: one counts inline tags to size the array, one
		/// fills it. For example, 5 handled tags of which 2 are inline give an array of 2, in
		/// handled-list order. Each handled attribute's name, required and translatable flags are
		/// copied into the result.
		/// </summary>
		public override XmlITag[] GetInlineTagsInfo()
		{
			int inlineCount=0;
			for(int i=0;i<tlHandled.getCount();i++)
				if(tlHandled.getTag(i).getInline())inlineCount++;
			
			XmlITag[] list=new XmlITag[inlineCount];
			inlineCount=0;
			for(int i=0;i<tlHandled.getCount();i++)
				if(tlHandled.getTag(i).getInline())
			{
				XMLTag tag=tlHandled.getTag(i);
				XmlIAttribute[] ats=new XmlIAttribute[tag.getHandledAttributeCount()];
				for(int j=0;j<tag.getHandledAttributeCount();j++)
				{
					ats[j]=new XmlIAttribute(tag.getHandledAttribute(j).getName(),tag.getHandledAttribute(j).getRequired(),tag.getHandledAttribute(j).getTranslatable());
				}
				list[inlineCount]=new XmlITag(tag.getName(),tag.getPlaceholder(),ats);
				inlineCount++;
			}
			return list;
		}

		/// <summary>
		/// Clears the group selection, after which lookups rely only on the handled entity list.
		/// </summary>
		public void resetEntityGropesList()
		{
			this.entitygroupes = new ArrayList();
		}

        /// <summary>
        /// Stores the base class's two support flags so they travel with the serialized object;
        /// OnSerializing fills them and OnDeserialized copies them back.
        /// </summary>
        private bool ownerFilterSuportsXmlTags;
        private bool ownerFilterSuprtsBasicFormating;

        /// <summary>
        /// Copies the flags saved at serialization time back onto the base class; a configuration
        /// loaded without them having been saved gets false for both.
        /// </summary>
        public override void OnDeserialized()
        {
            base.SupportsXmlCommands = ownerFilterSuportsXmlTags;
            base.SupportsBasicFormating = ownerFilterSuprtsBasicFormating;
        }

        /// <summary>
        /// Must run before serialization, or the two saved flags would hold stale values.
        /// </summary>
        public override void OnSerializing()
        {
            ownerFilterSuportsXmlTags = base.SupportsXmlCommands;
            ownerFilterSuprtsBasicFormating = base.SupportsBasicFormating;
        }

        /// <summary>
        /// When this configuration's name is "inx", every requested attribute name becomes a
        /// filtered attribute, without consulting the handled tag list. Otherwise the tag must be
        /// in the handled list (null if not), attnames are ignored, and only that tag's handled
        /// attributes are copied with their own filtered flag. Both paths set TextHolderSegment to
        /// -1 on every attribute.
        /// </summary>
        public override RentaZo.Common.ITag GetHandledTagPrototype(string name, System.Collections.Generic.List<string> attnames)
        {
            if (this.name == "inx")
            {
                RentaZo.Common.ITag result = new RentaZo.Common.ITag();
                result.Name = name;
                result.Attributes = new RentaZo.Common.Attr[attnames.Count];
                for (int i = 0; i < result.Attributes.Length; i++)
                {
                    result.Attributes[i] = new RentaZo.Common.Attr();
                    result.Attributes[i].Name = attnames[i];
                    result.Attributes[i].Filtered = true;
                    result.Attributes[i].TextHolderSegment = -1;
                }

                return result;
            }

            RentaZo.DocConverters.XML.XMLTag prototypeTag = this.getHandledTagList().getTag(name);
            if (prototypeTag == null)
                return null;

            RentaZo.Common.ITag resultTag = new RentaZo.Common.ITag();
            resultTag.Name = prototypeTag.name;
            resultTag.Attributes = new RentaZo.Common.Attr[prototypeTag.getHandledAttributeCount()];
            for (int i = 0; i < prototypeTag.getHandledAttributeCount(); i++)
            {
                DocConverters.XML.XMLAttribute prototypeAttribute = prototypeTag.getHandledAttribute(i);
                resultTag.Attributes[i] = new RentaZo.Common.Attr();
                resultTag.Attributes[i].Name = prototypeAttribute.name;
                resultTag.Attributes[i].Filtered = prototypeAttribute.filtered;
                resultTag.Attributes[i].TextHolderSegment = -1;
            }

            return resultTag;
        }

        /// <summary>
        /// Always true for this class, whatever its contents.
        /// </summary>
        public override bool IsValidXmlConfig
        {
            get { return true; }
        }

        public override string Name
        {
            get { return this.name; }
        }

        public override object EntityList
        {
            get { return this.elHandled; }
        }

        public override object TagList
        {
            get { return this.tlHandled; }
        }

        /// <summary>
        /// Returns the string from the code-to-name lookup boxed as object, or null when the
        /// character has no entity.
        /// </summary>
        public override object GetEntity(int id)
        {
            return this.getEntity(id);
        }

        /// <summary>
        /// Same count as getEntityCount: handled entries with this code plus matching selected
        /// groups.
        /// </summary>
        public override int GetEntityCount(int id)
        {
            return this.getEntityCount(id);
        }
	}
}
