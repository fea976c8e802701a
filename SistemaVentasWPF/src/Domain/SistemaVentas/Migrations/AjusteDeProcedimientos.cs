using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace SistemaVentasWPF.Domain.SistemaVentas.Migrations
{
    /// <inheritdoc />
    public partial class AjusteDeProcedimientos : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The GO lines split this script into separate batches, each ALTER TRIGGER or ALTER
            // PROCEDURE starting its own, since SQL Server requires that. Both triggers read each
            // column from inserted into a scalar variable, so they assume one row per insert; a
            // multi-row insert fails with a subquery error. A cancellation lowers product stock by
            // its quantity, while a refund leaves stock alone. Both recompute TotalVenta from
            // Ticket_Cancelaciones_Reembolsos and add the row's Total to Efectivo.
            // IngresarInventario always logs the movement, but movement 5 leaves stock unchanged.
            // In both procedures the product rows whose SubProducto equals @id get the same
            // quantity on their own stock. For example, a parent at 10 receiving 2 becomes 12,
            // and a sub-product at 4 becomes 6. RetirarInventario logs the quantity as a negative
            // value.
            migrationBuilder.Sql(@"
            ALTER   trigger [dbo].[InsCancelaciones] 
                on [dbo].[Cancelaciones]
                FOR Insert
                as
	                declare @ticket bigint = (select IdTicket from inserted),
	                @producto varchar(100) = (select IdProducto from inserted),
	                @cantidad decimal(15,3) = (select Cantidad from inserted),
	                @Precio float = (select Precio from inserted),
	                @total float = (select Total from inserted),
	                @efectivo float, @tarjeta float

	                update Productos 
	                set Existencia =(select Existencia from Productos where IdProducto = @producto) - @cantidad
	                where IdProducto = @producto;

	                update Ventas
	                set TotalVenta = (select sum(Total) from Ticket_Cancelaciones_Reembolsos where IdTicket = @ticket),
	                Efectivo = (select sum(Efectivo) from Ventas where IdTicket = @ticket) + @total
	                where IdTicket = @ticket;
                GO
                
                ALTER   trigger [dbo].[InsReembolso] 
                on [dbo].[Reembolsos]
                FOR Insert
                as
	                declare @ticket bigint = (select IdTicket from inserted),
	                @producto varchar(100) = (select IdProducto from inserted),
	                @cantidad decimal(15,3) = (select Cantidad from inserted),
	                @Precio float = (select Precio from inserted),
	                @total float = (select Total from inserted),
	                @efectivo float, @tarjeta float

	                update Ventas
	                set TotalVenta = (select sum(Total) from Ticket_Cancelaciones_Reembolsos where IdTicket = @ticket)
	                where IdTicket = @ticket

	                update Ventas
	                set Efectivo = (select Efectivo from Ventas where IdTicket = @ticket) + @total
	                where IdTicket = @ticket
				GO
                

                ALTER procedure [dbo].[IngresarInventario]
                @id varchar(100), @NomUs Varchar(100), @Movimiento int, @fecha datetime, @cantidad numeric(15,3)
                as
	                insert MovimientosInventario values(@id,@NomUs,@Movimiento,@fecha,@cantidad)
					if (@Movimiento!=5)
						BEGIN
							update Productos set Existencia = @cantidad+(select Existencia from Productos where IdProducto= @id) where IdProducto = @id
							update Productos set Existencia = @cantidad+Existencia where IdProducto in (select IdProducto from Productos where SubProducto=@id)
						END
                GO

				ALTER procedure [dbo].[RetirarInventario]
                @id varchar(100), @NomUs Varchar(100), @Movimiento int, @fecha datetime, @cantidad decimal(15,3)
                as
	                insert MovimientosInventario values(@id,@NomUs,@Movimiento,@fecha,@cantidad*-1)
	                update Productos set Existencia = (select Existencia from Productos where IdProducto= @id)-@cantidad where IdProducto = @id
	                update Productos set Existencia = Existencia-@cantidad where IdProducto in (select IdProducto from Productos where SubProducto=@id)
				GO
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
