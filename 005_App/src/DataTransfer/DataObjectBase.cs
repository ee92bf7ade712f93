/*
 * Adapts the COM IDataObject interface onto a WinForms DataObject that the subclass builds in
 * GetData. Only SetData does real work: it forwards to that object. Every other COM member logs a
 * "Skip" message and throws. Logging and the display name come from the IDisplayBase side of the
 * class.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using App.Groups;
using ShellHandlers2;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace DataTransfer
{
    [Group(CategoryKind.DataHandler)]
    public abstract class DataObjectBase : IDisplayBase, IDataObject
    {
        protected DataObjectBase()
        {
        }

        /// <summary>
        /// Called again on every forwarded SetData, so the subclass decides whether each call gets
        /// a fresh object or a shared one. The cast to the COM interface works because WinForms
        /// DataObject implements it.
        /// </summary>
        protected abstract DataObject GetData();

        void IDataObject.SetData(ref FORMATETC pFormatIn, ref STGMEDIUM pmedium, bool fRelease)
        {
            LogInfo($"Check");
            // Any exception from the forwarded call is logged with the display name and swallowed,
            // so the COM caller sees SetData return normally.
            try
            {
                ((IDataObject)GetData()).SetData(ref pFormatIn, ref pmedium, fRelease);
            }
            catch (Exception ex)
            {
                LogError($"Error: {GetDisplayName()}", ex);
            }
        }

        int IDataObject.DAdvise(ref FORMATETC pFormatetc, ADVF advf, IAdviseSink adviseSink, out int connection)
        {
            LogInfo($"Skip");
            // NotImplementedException reaches COM callers as E_NOTIMPL. The same holds for every
            // other member below.
            throw new NotImplementedException();
        }

        void IDataObject.DUnadvise(int connection)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        int IDataObject.EnumDAdvise(out IEnumSTATDATA enumAdvise)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        IEnumFORMATETC IDataObject.EnumFormatEtc(DATADIR direction)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        int IDataObject.GetCanonicalFormatEtc(ref FORMATETC formatIn, out FORMATETC formatOut)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        void IDataObject.GetData(ref FORMATETC format, out STGMEDIUM medium)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        void IDataObject.GetDataHere(ref FORMATETC format, ref STGMEDIUM medium)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }

        int IDataObject.QueryGetData(ref FORMATETC format)
        {
            LogInfo($"Skip");
            throw new NotImplementedException();
        }
    }
}
