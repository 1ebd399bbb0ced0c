/*
 * Keeps a bounded, thread-safe sequence of I2C trace messages in a native container, addressed by
 * absolute index. Add converts each message to native form, records it as a start reference when
 * it opens a transfer, appends it and trims the oldest entries past SizeLimit. Indexes keep
 * counting, so a stored position is the absolute index minus the number removed so far.
 * StartReferencesList holds absolute indices of start bits or frames under its own lock, and each
 * removal realigns it. Public members take m_lock, a Monitor lock that internal helpers re-enter
 * through public getters.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using _t = brabevex.I2cApi.Cpp._t;

namespace brabevex.I2cApi.DotNet
{
    public partial class TracerMessageList: IDisposable
    {
        /// <summary>
        /// Holds a live count and an ArrayList of messages; Dispose empties the list and leaves
        /// live_cnt as it is.
        /// </summary>
        public class SubBlock: IDisposable
        {
            public uint live_cnt = 0;
            public ArrayList msgs;

            public SubBlock()
            {
                msgs = new ArrayList();
            }

            public virtual void Dispose()
            {
                msgs.Clear();
            }
        }

        public partial class StartReferencesList
        {
            /// <summary>
            /// The native container is allocated with the native allocator, belongs to this object
            /// and is released by the finalizer.
            /// </summary>
            unsafe public StartReferencesList()
            {
                m_lock = new Object();
                m_data = (std.bu*)Cpp.Module.@new((ulong)sizeof(std.bu));
            }

            unsafe ~StartReferencesList()
            {
                Cpp.Module.delete(m_data);
            }

            /// <summary>
            /// Add, RemoveFront, InsertFront and Clear take no lock themselves; callers wrap them
            /// in LockMutex and UnlockMutex, as StartReferencesAdd and StartReferencesRemove do.
            /// </summary>
            unsafe public void Add(int index)
            {
                m_data->push_back(index);
            }

            unsafe public void RemoveFront()
            {
                m_data->pop_front();
            }

            unsafe public void InsertFront(int index)
            {
                m_data->push_front(index);
            }

            /// <summary>
            /// Monitor-based, so the owning thread can re-enter it, and UnlockMutex must run on the
            /// thread that called LockMutex.
            /// </summary>
            unsafe public void LockMutex()
            {
                Monitor.Enter(m_lock);
            }

            unsafe public void UnlockMutex()
            {
                Monitor.Exit(m_lock);
            }

            unsafe public void Clear()
            {
                Cpp.Module.adg(m_data);
            }

            /// <summary>
            /// Returns the absolute message index stored at a position, read through the pointer
            /// that Cpp.Module.abf yields; a negative position or one at or past Count throws.
            /// </summary>
            unsafe public int this[int index]
            {
                get
                {
                    if (index < 0)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    else
                    {
                        // The element count is read as an Int32 at byte offset 16 of the native
                        // container.
                        uint size = (uint)*(int*)((Byte*)m_data + 16);

                        if ((uint)index >= size)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        else
                        {
                            return *Cpp.Module.abf(m_data, (uint)index);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads the same element count as the indexer, without taking the lock.
            /// </summary>
            unsafe public int Count
            {
                get
                {
                    return *(int*)((Byte*)m_data + 16);
                }
            }

            unsafe std.bu* m_data;

            object m_lock;
        }

        /// <summary>
        /// Messages are kept in memory; the on-disk cache fields stay unused.
        /// </summary>
        unsafe public TracerMessageList()
        {
            // The limit starts at Int32.MaxValue, so trimming only happens after SizeLimit is
            // lowered. The temp path is copied to unmanaged ANSI memory that Dispose frees.
            m_lock = new Object();
            m_cache_blocks = (std.bz*)Cpp.Module.@new((ulong)sizeof(std.bz));
            m_start_references = new StartReferencesList();
            m_size_limit = Int32.MaxValue;
            m_temp_path = (sbyte*)Marshal.StringToHGlobalAnsi(Path.GetTempPath());
        }

        /// <summary>
        /// Frees the native message container and the temp path copy under the lock; the start
        /// references list frees its own container when finalized.
        /// </summary>
        public virtual unsafe void Dispose()
        {
            Monitor.Enter(m_lock);

            Cpp.Module.delete(m_cache_blocks);
            m_cache_blocks = null;
            Marshal.FreeHGlobal((IntPtr)m_temp_path);
            m_temp_path = null;

            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// Stores the message under the next absolute index, then drops the oldest messages past
        /// SizeLimit.
        /// </summary>
        unsafe public void Add(TracerMessage msg)
        {
            // Conversion happens before the lock is taken, so only the native append and
            // bookkeeping run under it.
            Cpp.SI2cMessage unmanaged_msg = new Cpp.SI2cMessage();

            ConvertMessage.ToUnmanaged(msg, &unmanaged_msg);

            Monitor.Enter(m_lock);

            // Start references are updated before the append, so the empty-list check inside sees
            // the count without this message; the index passed is the absolute index this message
            // receives.
            StartReferencesAdd(&unmanaged_msg, (int)m_add_next_element_index);
            m_cache_blocks->push_back(unmanaged_msg);
            ++m_add_next_element_index;

            // Example: with a limit of 3 and four messages stored after the append,
            // RemoveBackend(1) drops the oldest. A lowered SizeLimit takes effect here, at the
            // next Add.
            if ((uint)GetCountBackend() > m_size_limit)
            {
                RemoveBackend(GetCountBackend() - (int)m_size_limit);
            }

            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// Message at an absolute index between FirstElementIndex and LastElementIndex.
        /// </summary>
        unsafe public TracerMessage this[int index]
        {
            get
            {
                TracerMessage msg = new TracerMessage();

                Monitor.Enter(m_lock);

                // With 5 removed and 8 added, indices 5 to 7 are valid and index 7 reads native
                // position 2. The lock is released before throwing.
                if (index < (int)m_number_of_removed_elements || index >= (int)m_add_next_element_index)
                {
                    Monitor.Exit(m_lock);

                    throw new ExceptionTracerMessageListOutOfRange();
                }

                ConvertMessage.ToManaged(m_cache_blocks->at((uint)(index - (int)m_number_of_removed_elements)), msg);

                Monitor.Exit(m_lock);

                return msg;
            }
        }

        /// <summary>
        /// Drops the oldest count messages (at most Count) and moves the start references on.
        /// </summary>
        unsafe private void RemoveBackend(int count)
        {
            // Capping at Count stops pop_front from running past the end; the removed counter then
            // advances so the remaining messages keep their absolute indices.
            count = Math.Min(count, GetCountBackend());

            for (int i = 0; i < count; ++i)
            {
                m_cache_blocks->pop_front();
            }

            m_number_of_removed_elements += (uint)count;

            // Runs while m_lock is held, so the start references are realigned before any other
            // thread sees the new first index.
            StartReferencesRemove();
        }

        /// <summary>
        /// Removes every stored element.
        /// </summary>
        public void Clear()
        {
            // Clear goes through the same path as trimming, so the removed counter grows by the
            // old count and later messages keep numbering from there; absolute indices do not
            // restart at zero.
            Monitor.Enter(m_lock);

            RemoveBackend(GetCountBackend());

            Monitor.Exit(m_lock);
        }

        public void Remove(int count)
        {
            Monitor.Enter(m_lock);

            RemoveBackend(count);

            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// Binary-searches for the absolute index whose message has this timestamp, otherwise
        /// returns the left bound where the search stops. With timestamps 10, 20, 30, 40, 50 at
        /// indices 0 to 4, searching 35 moves left to 2 and right to 3, then returns 2. An empty
        /// list returns -1 and a single message returns its index.
        /// </summary>
        public int this[ulong timestamp]
        {
            get
            {
                int ret = 0;

                Monitor.Enter(m_lock);

                int middle, left, right;

                left = GetFirstElementIndexBackend();
                right = GetLastElementIndexBackend();

                int size = right - left;

                bool done = false;

                if (size > 1)
                {
                    TracerMessage msg;

                    do
                    {
                        middle = size / 2 + left;

                        // This indexer takes m_lock again; Monitor allows that because the same
                        // thread already holds it.
                        msg = this[middle];

                        // A timestamp of all ones, UInt64.MaxValue, marks a message without a time.
                        // Such entries are skipped forward until a timed message or the right
                        // bound is reached.
                        if (msg.timestamp == UInt64.MaxValue)
                        {
                            do
                            {
                                ++middle;

                                msg = this[middle];

                                // Reaching right during the skip ends the search: right is
                                // returned only on an exact match, otherwise left.
                                if (middle == right)
                                {
                                    if (msg.timestamp == timestamp)
                                    {
                                        ret = right;
                                    }
                                    else
                                    {
                                        ret = left;
                                    }

                                    done = true;
                                    break;
                                }
                            }
                            while (msg.timestamp == UInt64.MaxValue);
                        }

                        if (done)
                        {
                            break;
                        }

                        // Bounds move to middle rather than middle plus or minus one, so the loop
                        // ends when right - left drops to 1. For example, left 10 and right 11
                        // stops and yields 10, or 11 on an exact match there.
                        if (msg.timestamp < timestamp)
                        {
                            left = middle;
                        }
                        else if (msg.timestamp > timestamp)
                        {
                            right = middle;
                        }
                        else
                        {
                            ret = middle;
                            done = true;
                            break;
                        }

                        size = right - left;
                    }
                    while (size > 1);
                }

                if (!done)
                {
                    ret = left;

                    // The loop never compares the right bound, so an exact match there is
                    // checked here.
                    if (right != left && this[right].timestamp == timestamp)
                    {
                        ret = right;
                    }
                }

                Monitor.Exit(m_lock);

                return ret;
            }
        }

        /// <summary>
        /// Add and removals change this list under its LockMutex lock, which readers can take as
        /// well.
        /// </summary>
        public StartReferencesList StartReferences // each StartReference contains index of start bit/frame
        {
            get
            {
                return m_start_references;
            }
        }

        public int FirstElementIndex
        {
            get
            {
                Monitor.Enter(m_lock);

                int ret = GetFirstElementIndexBackend();

                Monitor.Exit(m_lock);

                return ret;
            }
        }

        public int LastElementIndex
        {
            get
            {
                Monitor.Enter(m_lock);

                int ret = GetLastElementIndexBackend();

                Monitor.Exit(m_lock);

                return ret;
            }
        }

        public int Count
        {
            get
            {
                Monitor.Enter(m_lock);

                int ret = GetCountBackend();

                Monitor.Exit(m_lock);

                return ret;
            }
        }

        public int SizeLimit
        {
            get
            {
                return (int)m_size_limit;
            }

            // Values below 1 throw; the new limit is applied by the next Add, not here.
            set
            {
                if (value < 1)
                {
                    throw new ExceptionTracerMessageListOutOfRange();
                }

                Monitor.Enter(m_lock);

                m_size_limit = (uint)value;

                Monitor.Exit(m_lock);
            }
        }

        /// <summary>
        /// Decodes the ANSI copy of the temp directory made in the constructor.
        /// </summary>
        unsafe public String TempPath
        {
            get
            {
                return new String(m_temp_path);
            }
        }

        /// <summary>
        /// Called under m_lock before the native append. A message starts a new reference when the
        /// list is empty, when its type is START_FRAME or BUS_START, or when the previous message
        /// was a stop; the type is read as the first Int32 of the native message.
        /// </summary>
        unsafe private void StartReferencesAdd(Cpp.SI2cMessage* msg, int index)
        {
            if (GetCountBackend() == 0 || 
                *(Int32*)msg == (Int32)_t.MessageType.START_FRAME || 
                *(Int32*)msg == (Int32)_t.MessageType.BUS_START || 
                m_stopped)
            {
                m_stopped = false;

                m_start_references.LockMutex();
                m_start_references.Add(index);
                m_start_references.UnlockMutex();
            }

            // A stop only sets m_stopped, so the next message is recorded as a start even when it
            // carries data.
            switch (*(Int32*)msg)
            {
                case (Int32)_t.MessageType.STOP_FRAME:
                case (Int32)_t.MessageType.BUS_STOP:
                    m_stopped = true;
                    break;
            }
        }

        /// <summary>
        /// After a removal an empty list clears all references; otherwise references at or below
        /// the new first index are dropped and that index is inserted at the front. Example:
        /// references 0, 5, 9 after removing six messages become 6, 9.
        /// </summary>
        private void StartReferencesRemove()
        {
            m_start_references.LockMutex();

            if (GetCountBackend() == 0)
            {
                m_start_references.Clear();
            }
            else
            {
                if (m_start_references.Count > 0)
                {
                    // FirstElementIndex re-enters m_lock, already held by the caller. The Count
                    // check after each removal ends the loop before the indexer would throw on an
                    // empty list.
                    while (m_start_references[0] <= FirstElementIndex)
                    {
                        m_start_references.RemoveFront();

                        if (m_start_references.Count <= 0)
                        {
                            break;
                        }
                    }
                }

                m_start_references.InsertFront(FirstElementIndex);
            }

            m_start_references.UnlockMutex();
        }

        /// <summary>
        /// Both index getters return -1 when nothing is stored, which is when the add and removed
        /// counters are equal.
        /// </summary>
        private int GetFirstElementIndexBackend()
        {
            int ret;

            if (m_add_next_element_index == m_number_of_removed_elements)
            {
                ret = -1;
            }
            else
            {
                ret = (int)m_number_of_removed_elements;
            }

            return ret;
        }

        private int GetLastElementIndexBackend()
        {
            int ret;

            if (m_add_next_element_index == m_number_of_removed_elements)
            {
                ret = -1;
            }
            else
            {
                ret = (int)m_add_next_element_index - 1;
            }

            return ret;
        }

        /// <summary>
        /// With 10 added and 4 removed, Count is 6 and indices 4 to 9 are valid.
        /// </summary>
        private int GetCountBackend()
        {
            return (int)(m_add_next_element_index - m_number_of_removed_elements);
        }

        readonly uint m_cache_block_size;
        readonly uint m_cache_subblock_size;
        readonly uint m_cache_max_subblocks;

        uint m_size_limit;
        unsafe sbyte* m_temp_path;

        unsafe std.bx* m_temp_file_names;

        unsafe _iobuf* m_cache_fd_write;
        unsafe _iobuf* m_cache_fd_read;

        uint m_fd_read_block_number;

        /// <summary>
        /// Absolute index the next Add assigns; together with m_number_of_removed_elements it fixes
        /// every valid index and the count.
        /// </summary>
        uint m_add_next_element_index;
        uint m_number_of_removed_elements;

        unsafe std.bz* m_cache_blocks; 

        StartReferencesList m_start_references;

        /// <summary>
        /// Set after a stop message so StartReferencesAdd treats the next message as a start;
        /// cleared when a reference is recorded.
        /// </summary>
        bool m_stopped;

        uint m_live_cnt;

        uint m_cache_number_subblocks;

        /// <summary>
        /// Guards the counters, the native container and m_stopped; StartReferencesList uses its
        /// own separate lock.
        /// </summary>
        Object m_lock;
    };
}
