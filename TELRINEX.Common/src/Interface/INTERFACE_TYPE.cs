/*
 * A byte-sized enum of two interface kinds, where POINCAB takes the value 1.
 */
namespace TELRINEX.Common.Interface
{
    internal enum INTERFACE_TYPE : byte
    { FLEXI = 0, POINCAB }
}
