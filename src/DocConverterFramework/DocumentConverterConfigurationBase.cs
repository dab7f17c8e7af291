using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RentaZo.Common;

namespace RentaZo.DocConverterFramework
{
    /// <summary>
    /// The settings of a document converter (filter) as the converter framework sees them.
    /// </summary>
    [Serializable]
    public abstract class DocumentConverterConfigurationBase
    {
        // Settings of the filter that owns the configuration; a subclass that is stored on its own
        // carries them through OnSerializing and OnDeserialized.
        [NonSerialized]
        private bool supportsXmlCommands;
        [NonSerialized]
        private bool supportsBasicFormating;

        protected DocumentConverterConfigurationBase(bool supportsXmlCommands, bool supportsBasicFormating)
        {
            this.supportsXmlCommands = supportsXmlCommands;
            this.supportsBasicFormating = supportsBasicFormating;
        }

        public bool SupportsXmlCommands
        {
            get { return supportsXmlCommands; }
            set { supportsXmlCommands = value; }
        }

        public bool SupportsBasicFormating
        {
            get { return supportsBasicFormating; }
            set { supportsBasicFormating = value; }
        }

        public abstract string Name { get; }

        /// <summary>
        /// The name of the output encoding.
        /// </summary>
        public abstract string OeName { get; set; }

        public abstract bool IsValidXmlConfig { get; }

        public abstract object TagList { get; }

        public virtual object EntityList
        {
            get { return null; }
        }

        /// <returns>The entity for the character code, or null when there is none.</returns>
        public abstract object GetEntity(int id);

        public abstract int GetEntityCount(int id);

        public abstract XmlITag[] GetInlineTagsInfo();

        public abstract ITag GetHandledTagPrototype(string name, List<string> attnames);

        public virtual void CopyData(DocumentConverterConfigurationBase config)
        {
            supportsXmlCommands = config.supportsXmlCommands;
            supportsBasicFormating = config.supportsBasicFormating;
        }

        public virtual void OnSerializing()
        {
        }

        public virtual void OnDeserialized()
        {
        }

        [OnSerializing]
        private void OnSerializingCallback(StreamingContext context)
        {
            OnSerializing();
        }

        [OnDeserialized]
        private void OnDeserializedCallback(StreamingContext context)
        {
            OnDeserialized();
        }
    }
}
