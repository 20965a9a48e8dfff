/*
 * Purchase operations that are started by Excecute and report their outcome through the Success
 * and Fail events.
 */
namespace Market
{
	public delegate void TransactionHandler(ITransaction transaction);

	public interface ITransaction
	{
		event TransactionHandler Success;
		event TransactionHandler Fail;

		bool Excecute();
	}
}
