/*
 * Keeps a static registry of updaters grouped by PRIORITY, with groups ordered by ascending enum
 * value. Update runs them when called. AddUpdater appends to an existing group, or inserts a new
 * group before the first group with a higher value. Update calls each live updater in group order
 * and then insertion order, and removes dead updaters and emptied groups in the same pass.
 * DelegateUpdater adapts a pair of delegates to iUpdater.
 */
using System;
using System.Collections.Generic;

public static class LatestUpdateEngine
{
	public enum PRIORITY
	{
		SKY = 0, //!< スカイドーム・その他背景
		Test1,
		Test2,
		Test3,
		Test4,
	}

	public interface iUpdater
	{
		bool IsDead();
		void Update();
	}

	private static LinkedList< KeyValuePair< PRIORITY, LinkedList< iUpdater > > > s_updater_list = new LinkedList<KeyValuePair<PRIORITY, LinkedList<iUpdater>>>();
	/// <summary>
	/// Sums the group sizes, so each read walks the whole outer list.
	/// </summary>
	public static int updater_count
	{
		get
		{
			int ret = 0;
			foreach( var pair in s_updater_list )
			{
				ret += pair.Value.Count;
			}
			return ret;
		}
	}

	/// <summary>
	/// Yields (priority, updater) pairs lazily in update order; if the registry changes during
	/// enumeration, the LinkedList enumerator throws.
	/// </summary>
	public static IEnumerable< KeyValuePair< PRIORITY, iUpdater > > EnumerateUpdater()
	{
		foreach( var key_value in s_updater_list )
		{
			foreach( var updater in key_value.Value )
			{
				yield return new KeyValuePair< PRIORITY, iUpdater >( key_value.Key, updater );
			}
		}
	}
	public static void Update()
	{
		// Each next node is read before the current one is processed, so the walk can continue
		// after the current node is removed.
		var node_list = s_updater_list.First;
		while(node_list!=null)
		{
			var now_list_node = node_list;
			node_list = node_list.Next;
			LinkedList<iUpdater> updater_list = now_list_node.Value.Value;
			LinkedListNode<iUpdater> now_node = updater_list.First;
			while( now_node != null )
			{
				var node = now_node;
				now_node = now_node.Next;

				var updater = node.Value;
				// An updater that reports dead is removed instead of updated. An updater that dies
				// during its own Update stays until the next pass.
				if( ! updater.IsDead() )
				{
					updater.Update();
				}
				else
				{
					updater_list.Remove( node );
				}
			}
			// The List check skips removal when the group has already been detached, for example
			// by RemoveUpdater called from inside an updater.
			if( updater_list.Count <= 0 && now_list_node.List == s_updater_list )
			{
				s_updater_list.Remove( now_list_node );
			}
		}
	}

	/// <summary>
	/// Both delegates receive this instance. A null m_is_dead makes IsDead return false, and a null
	/// m_update makes Update do nothing.
	/// </summary>
	public class DelegateUpdater : iUpdater
	{
		public delegate bool IsDeadDelegate( DelegateUpdater updater );
		public delegate void UpdateDelegate( DelegateUpdater updater );

		public UpdateDelegate m_update;
		public IsDeadDelegate m_is_dead;

		public bool IsDead()
		{
			// Without a death predicate, the updater stays registered until RemoveUpdater is
			// called.
			return m_is_dead != null ? m_is_dead( this ) : false;
		}
		public void Update()
		{
			if( m_update != null )
			{
				m_update( this );
			}
		}
	}

	private static LinkedList< iUpdater > NewList( iUpdater updater )
	{
		LinkedList< iUpdater > ret = new LinkedList<iUpdater>();
		ret.AddLast( updater );

		return ret;
	}
	/// <summary>
	/// Builds a new group that holds only the first updater for its priority.
	/// </summary>
	private static KeyValuePair<PRIORITY, LinkedList<iUpdater>> NewKeyValuePair( PRIORITY priority, iUpdater updater )
	{
		return new KeyValuePair<PRIORITY, LinkedList<iUpdater>>( priority, NewList( updater ) );
	}
	public static void AddUpdater( PRIORITY priority, iUpdater updater )
	{
		Debug.AssertMsg( updater!=null, "updater is null" );

		// Example: with groups SKY and Test2, adding Test1 stops at Test2 and inserts before it,
		// giving SKY, Test1, Test2.
		for ( var now_node = s_updater_list.First ; now_node != null ; now_node = now_node.Next )
		{
			// 同じ優先順位のノードが見つかった場合は追加するだけ
			if ( now_node.Value.Key == priority )
			{
				now_node.Value.Value.AddLast( updater );
				return;
			}
			// 自分よりも優先順位が低いノードが見つかった場合は新しく配置して終了
			if ( now_node.Value.Key > priority )
			{
				s_updater_list.AddBefore( now_node, NewKeyValuePair( priority, updater ) );
				return;
			}
		}

		// 見つからなかったので、末尾に配置
		s_updater_list.AddLast( NewKeyValuePair( priority, updater ) );
	}
	/// <summary>
	/// Removes every entry equal to updater across all groups, so an updater added twice is fully
	/// removed. Any group left empty is dropped.
	/// </summary>
	public static void RemoveUpdater( iUpdater updater )
	{
		Debug.AssertMsg( updater!=null, "updater is null" );

		var node_list = s_updater_list.First;
		while(node_list!=null)
		{
			var now_list_node = node_list;
			node_list = node_list.Next;
			LinkedList<iUpdater> updater_list = now_list_node.Value.Value;

			var node = updater_list.First;
			while( node != null )
			{
				var now_node = node;
				node = node.Next;

				if( now_node.Value.Equals( updater ) )
				{
					updater_list.Remove( now_node );
				}
			}
			if( updater_list.Count <= 0 )
			{
				s_updater_list.Remove( now_list_node );
			}
		}
	}
};
