/*
 * Names the groups a named character entity can belong to: the XML predefined set, three HTML
 * sets, and the ISO and MathML sets.
 */
namespace RentaZo.DocConverters.XML
{
    public enum XmlEntityGroupes
    {
        /// <summary>
        /// Being first, this member has value zero, so it is the default for an unset field of this
        /// type.
        /// </summary>
        XMLPredefined,
        HTMLSymbol,
        HTMLSpecial,
        HTMLLatin1,
        ISOAMSAAddedMathSymbols_Arrows,
        ISOAMSBAddedMathSymbols_BinaryOperators,
        ISOAMSCAddedMathSymbols_Delimiters,
        ISOAMSNAddedMathSymbols_NegatedRelations,
        ISOAMSOAddedMathSymbols_Ordinary,
        ISOAMSRAddedMathSymbols_Relations,
        ISOTECHGeneralTechnical,
        ISOPUBPublishing,
        ISODIADiacriticalMarcs,
        ISONUMNumericAndLineDrawing,
        MMLALIASMathMLAliases,
        MMLEXTRAMathMLAdditions
    }
}
