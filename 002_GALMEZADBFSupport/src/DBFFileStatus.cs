/*
 * Names the states a DBF file can be in: initialized, open or closed.
 */
namespace GALMEZA.DBFSupport
{
    public enum DBFFileStatus 
    {
        DBFFileInitialize,
        DBFFileOpen,
        DBFFileClose,
    }

}
