/*
 * The per-thread store of day prices that the download passes along (it holds nothing the code reads).
 */
namespace TelmeVo
{
	public class CRBeodCollectionModel
	{
	}
}
