/*
 * Generic repository contract for entities of type T: add one, delete by integer id or by an
 * untyped object, find by id, or list all.
 */
using SistemaVentasWPF.Domain.SistemaVentas.EF;
using System.Collections.Generic;
using System.Linq.Expressions;



namespace SistemaVentasWPF.Domain.SistemaVentas.Repo
{
    public interface IRepository<T>
    {
        void Agregar( T entidad);
        void Eliminar( int id);
       
        void EliminarPor(object propiedad);

        T BuscarPorId( int id);
        List <T> BuscarTodos();

       
    }
}
