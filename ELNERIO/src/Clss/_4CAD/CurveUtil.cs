/*
 * Declares an internal class with a single empty parameterless constructor. It holds no state and
 * defines no other members.
 */
using TELRINEX.Common.Interface;
using System.Windows;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ELNERIO.Clss._4CAD
{
    internal class CurveUtil
    {
        public CurveUtil()
        {

        }
    }
}
