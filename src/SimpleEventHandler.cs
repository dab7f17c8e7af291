/*
 * Delegate type for callbacks taking no arguments and returning nothing.
 */
namespace RentaZo.DocConverters.XML
{
    public delegate void SimpleEventHandler();
}
