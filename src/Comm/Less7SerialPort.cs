namespace FenneVan.Comm
{
}
