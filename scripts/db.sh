# Sourced by scripts/test and scripts/start: the project's own PostgreSQL cluster, in .data/pg,
# on 127.0.0.1:55432. As root it runs as the postgres user, which PostgreSQL requires.
DB_PORT=55432
DB_DATA="$(pwd)/.data/pg"
DB_BIN=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1)
DB_SCHEMA="$(pwd)/005_PlanetTorvovelTimeClockData/sql/schema.sql"

as_db_owner() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

db_psql() {
    "$DB_BIN/psql" -h 127.0.0.1 -p "$DB_PORT" -U postgres -v ON_ERROR_STOP=1 -q "$@"
}

# Starts the cluster, making it first if it is not there.
db_up() {
    if [ ! -s "$DB_DATA/PG_VERSION" ]; then
        mkdir -p "$DB_DATA"
        [ "$(id -u)" = 0 ] && chown postgres: "$DB_DATA" && chmod 700 "$DB_DATA"
        as_db_owner "$DB_BIN/initdb" -D "$DB_DATA" -U postgres -A trust --no-sync >/dev/null || return 1
    fi
    if ! as_db_owner "$DB_BIN/pg_ctl" -D "$DB_DATA" status >/dev/null 2>&1; then
        as_db_owner "$DB_BIN/pg_ctl" -D "$DB_DATA" -l "$DB_DATA/server.log" -w \
            -o "-p $DB_PORT -c listen_addresses=127.0.0.1 -k $DB_DATA" start >/dev/null || return 1
    fi
}

# Makes the database $1 anew from the schema.
db_fresh() {
    db_psql -d postgres -c "drop database if exists $1 with (force)" -c "create database $1" &&
        db_psql -d "$1" -f "$DB_SCHEMA"
}

# Makes the database $1 from the schema if it is not there yet.
db_ensure() {
    if [ -z "$(db_psql -d postgres -tAc "select 1 from pg_database where datname = '$1'")" ]; then
        db_fresh "$1"
    fi
}
