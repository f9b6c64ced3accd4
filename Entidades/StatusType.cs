/*
 * Row state that the save logic branches on; UPDATE and Modificado both lead to an update.
 */
namespace Entidades
{
    public enum StatusType { Activo, Nuevo, INSERT, UPDATE, Modificado, x, rConsolidarMovil }
}
