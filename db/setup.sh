#!/usr/bin/env bash
# Creates the PostgreSQL database "calmelix" (standing in for the program's Oracle server) from db/*.sql,
# in name order, each file in one transaction as role calmelix_owner. Runs as root; installs nothing.
# Starts the Debian cluster 15/main when it is down, makes sure clients may log in over TCP
# 127.0.0.1:5432 with a password, and creates the roles calmelix_owner (owns the objects, may create
# the employees' login roles) and calmelix_user (every employee is a member).
# Safe to run again: the database is rebuilt only when db/*.sql changed since it was built (their
# checksum is kept as the database's comment), or when called with --reset; else it is left as it is.
set -euo pipefail
cd "$(dirname "$0")"
db=calmelix
# The cluster whose socket is in /var/run/postgresql (Debian's 15/main) unless PGHOST names another.
export PGHOST=${PGHOST:-/var/run/postgresql}
psql_as_postgres() { (cd / && runuser -u postgres -- env PGOPTIONS='-c client_min_messages=warning' psql -X -q -v ON_ERROR_STOP=1 "$@"); }

if ! pg_lsclusters -h 15 main | grep -q online; then
  pg_ctlcluster 15 main start
fi
for _ in $(seq 30); do
  pg_isready -q -h /var/run/postgresql -p 5432 && break
  sleep 1
done

# Password logins over TCP from this machine (Debian's default pg_hba.conf has this line already).
hba=$(psql_as_postgres -Atc 'SHOW hba_file')
if ! grep -Eq '^\s*host\s+all\s+all\s+127\.0\.0\.1/32\s+(md5|scram-sha-256)' "$hba"; then
  echo 'host    all             all             127.0.0.1/32            scram-sha-256' >> "$hba"
  psql_as_postgres -c 'SELECT pg_reload_conf()' >/dev/null
fi

psql_as_postgres <<'SQL'
DO $$
BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'calmelix_owner') THEN
    CREATE ROLE calmelix_owner NOLOGIN CREATEROLE;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'calmelix_user') THEN
    CREATE ROLE calmelix_user NOLOGIN;
  END IF;
END
$$;
SQL

files=(*.sql)
sum=$(cat "${files[@]}" | sha256sum | cut -c1-64)
built=$(psql_as_postgres -Atc "SELECT shobj_description(oid, 'pg_database') FROM pg_database WHERE datname = '$db'")
if [ "${1:-}" != "--reset" ] && [ "$built" = "calmelix-db $sum" ]; then
  echo "Database $db is up to date."
  exit 0
fi

echo "Building database $db from db/*.sql ..."
psql_as_postgres -c "DROP DATABASE IF EXISTS $db WITH (FORCE)"
# Login roles of employees made by the previous database (other than the seed's) go with it.
psql_as_postgres <<'SQL'
DO $$
DECLARE
  r record;
BEGIN
  FOR r IN SELECT m.rolname FROM pg_roles m
           JOIN pg_auth_members a ON a.member = m.oid
           JOIN pg_roles g ON g.oid = a.roleid AND g.rolname = 'calmelix_user'
           WHERE m.rolcanlogin AND m.rolname <> 'admin' LOOP
    BEGIN
      EXECUTE format('DROP ROLE %I', r.rolname);
    EXCEPTION WHEN others THEN
      RAISE NOTICE 'role % kept: %', r.rolname, SQLERRM;
    END;
  END LOOP;
END
$$;
SQL
psql_as_postgres -c "CREATE DATABASE $db OWNER calmelix_owner TEMPLATE template0 ENCODING 'UTF8' LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8'"
for f in "${files[@]}"; do
  echo "  $f"
  psql_as_postgres -d "$db" --single-transaction -c 'SET ROLE calmelix_owner' -f - < "$f"
done
psql_as_postgres -c "COMMENT ON DATABASE $db IS 'calmelix-db $sum'"
echo "Database $db built."
